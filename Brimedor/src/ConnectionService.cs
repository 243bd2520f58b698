using UnityEngine;
using Polyglot;
using Brimedor;

public class ConnectionService : ServiceSingleton<ConnectionService> {

    protected override void InitializeService()
    {
        base.InitializeService();
        // Removing before adding keeps a single subscription if the service is initialized more
        // than once.
        ServerRequestQueue.ServerAvailableEvent -= ServerAvailableEvent;
        ServerRequestQueue.ServerAvailableEvent += ServerAvailableEvent;

        ServerRequestQueue.ServerErrorEvent -= ServerErrorEvent;
        ServerRequestQueue.ServerErrorEvent += ServerErrorEvent;

        ServerRequestQueue.ServerUnreachableEvent -= ServerUnreachableEvent;
        ServerRequestQueue.ServerUnreachableEvent += ServerUnreachableEvent;
    }

    /// <summary>
    /// Unreachable events are received but deliberately produce no visible change here.
    /// </summary>
    private void ServerUnreachableEvent()
    {
    }

    private void ServerErrorEvent(string err)
    {
        // The panel is only reachable after the connection scene loads, so showing happens in the
        // load callback.
        SceneService.LoadConnection(null, () => ShowError(err));
    }

    /// <summary>
    /// A false availability turns the spinner on; true hides both the spinner and the panel
    /// content.
    /// </summary>
    private void ServerAvailableEvent(bool serverAvailable)
    {
        bool spinnerActive = !serverAvailable;
        SceneService.LoadConnection(null, () => ShowSpinner(spinnerActive));
    }


    private static void ShowError(string error)
    {
        //Visible/invisible settings are set here in case the connection panel was active but too late to keep the precious timers and state machines
        ConnectionPanel.Instance.Show(true);
        ConnectionPanel.Instance.ShowError(true, error);
    }

    private static void ShowSpinner(bool active)
    {
        //Visible/invisible settings are set here in case the connection panel was active but too late to keep the precious timers and state machines
        ConnectionPanel.Instance.Show(active);
        ConnectionPanel.Instance.ShowNotAvailableSpinner(active);
    }
}
