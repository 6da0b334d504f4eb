/*
 * Callback taking an editable sample cell wrap and an untyped object.
 */
namespace PellaRa.BridaRa.View.Models.ViewModels
{
    public delegate void AutoCompeleteColItems(EditableSampleCellWrap wrap, object obj);
}
