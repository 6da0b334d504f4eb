/*
 * Editing model exposing change check, save, original and editing data.
 */
namespace PellaRa.BridaRa.View.Models.Models
{
    public interface IRollbackAbleModel<T>
    {
        bool HasChanged();
        void Save();
		T GetOriginalData();
		T GetEditingData();
    }
}
