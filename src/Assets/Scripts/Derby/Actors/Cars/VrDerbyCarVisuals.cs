/*
 * Sets up the dashboard UI for the local player's VR car. Start creates a dashboard window and
 * makes it the main window, so later MenuManager activations land there, then opens the dashboard
 * HUD. Other cars skip all of this and leave DashboardWindow null.
 */
using AlvoLor.Gameplay.GameType;
using AlvoLor.UI;
using AlvoLor.UI.Menus;
using Derby.UI.HudParts;
using Derby.VR.UI;
using Derby.VR.UI.Menus;
using UnityEngine;

namespace Derby.Actors.Cars
{
    public class VrDerbyCarVisuals : MonoBehaviour
    {
        public Transform DashboardHudPivot;

        public Window DashboardWindow { get; private set; }

        protected virtual void Start()
        {
            VrDerbyCar car = GetComponent<VrDerbyCar>();
            if (GameState.Instance == null || GameState.Instance.LocalPlayerPawn != car)
            {
                return;
            }

            DashboardWindow = VrDerbyUiManager.CreateDashboardWindow();
            MenuManager.MainWindow = DashboardWindow;
            VrDerbyUiManager.CreateDashboardHudWindow(car).ActivateMenu<VrDashboardHud>();
        }

        public T ActivateDashboardMenu<T>() where T : Menu
        {
            return VrDerbyMenuManager.ActivateMenu<T>(DashboardWindow);
        }
    }
}
