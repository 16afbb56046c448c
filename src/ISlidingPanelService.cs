/*
 * Declares a sliding-panel service whose Perform methods sit beside the Open, Save, Close and
 * StopLoading events. PerformSaveAndClose has no event of its own, and a GateKeeper is exposed
 * alongside.
 */
namespace SELVILOR.MuiBlazor;

public interface ISlidingPanelService
{
    GateKeeper GateKeeper { get; }

    event EventHandler<SlidingPanelContent> Open;
    event EventHandler<object> Save;
    event EventHandler Close;
    event EventHandler StopLoading;

    void PerformOpen(SlidingPanelContent content);
    void PerformClose();
    void PerformStopLoading();
    void PerformSave(object currentItem);
    void PerformSaveAndClose(object currentItem);
}
