/*
 * Main page contract: busy indicators with text, optional action and callback variants, plus the
 * current document and page groups. Disposable.
 */
using System;
using System.Collections.Generic;

namespace PellaRa.BridaRa.View.Models.Models
{
    public interface IPcrMainPage:IDisposable
    {
         void StartBusy(String content);
         void StartBusy();
         void StopBusy();

         void StartBusy(System.Action a, string busyString);
         void StartBusy(System.Action a, AsyncCallback ac, string busyString);
         void StartBusy<T>(System.Func<T> fun, AsyncCallback ac, string busyString);

        PcrDocument BaseDocument { get; set; }
        ICollection<PageGroup> PageGroups { get; set; }
    }
}
