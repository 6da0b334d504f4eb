/*
 * Sub-page contract: owning main page, untyped data context, and navigation hooks.
 */
namespace PellaRa.BridaRa.View.Models.Models
{
    public interface IPcrSubPage
    {
        IPcrMainPage MainPage { get; set; }
        object Data_Context { get; set; }
        bool RequireNavigateIn();
        void PageNavigated();
        bool RequireNavigateOut();
    }
}
