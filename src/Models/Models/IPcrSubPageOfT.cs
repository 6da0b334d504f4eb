/*
 * Typed variant of the sub-page contract, with a T data context.
 */
namespace PellaRa.BridaRa.View.Models.Models
{
    public interface IPcrSubPage<T>
    {
        IPcrMainPage MainPage { get; set; }
        T Data_Context { get; set; }
    }
}
