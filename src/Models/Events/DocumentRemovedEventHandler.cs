namespace PellaRa.BridaRa.View.Models.Events
{
    /// <summary>
    /// Represents the method that will handle the removal of a <see cref="PellaRa.BridaRa.View.Models.Models.PcrDocument" />.
    /// </summary>
    /// <param name="sender">The event source.</param>
    /// <param name="e">A <see cref="DocumentRemovedEventArgs" /> that contains the event data.</param>
    public delegate void DocumentRemovedEventHandler(object sender, DocumentRemovedEventArgs e);
}
