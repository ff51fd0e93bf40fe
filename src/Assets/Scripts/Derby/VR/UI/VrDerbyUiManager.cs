/*
 * Creates world-space UI windows attached to VR anchors: a dashboard window in front of the local
 * car's viewpoint, a HUD window on the car's dashboard pivot, and face windows parented to the
 * main camera so they move with the head. All pass through CreateWindow, which instantiates a
 * prefab, parents it to the pivot and resets its local pose while keeping the prefab's scale.
 * Callers get null when there is no local VrDerbyCar or no car is given. A console command opens
 * the results menu in a dashboard window.
 */
using Derby.Actors.Cars;
using DerbyBase.UI;
using AlvoLor.Core.Commands;
using AlvoLor.Gameplay.GameType;
using AlvoLor.UI;
using AlvoLor.Utils;
using UnityEngine;
using AlvoLor.World.Actors.Pawns;
using Derby.VR.UI.Menus;
using Derby.UI.Menus.VR;
using Derby.VR.Gameplay.GameModes;

namespace Derby.VR.UI
{
    public class VrDerbyUiManager : DerbyUiManager
    {
        public static VrDerbyUiManager Instance
        {
            get { return instance ?? (instance = (VrDerbyUiManager)DerbyUiManager.Instance); }
        }

        private new static VrDerbyUiManager instance;
        
        /// <summary>
        /// Placement of the dashboard window relative to the viewpoint: 0.35 units ahead and
        /// rotated -10 degrees about x.
        /// </summary>
        public static Vector3 DashboardWindowOffset = new Vector3(0.0f, 0.0f, 0.35f);
        public static Quaternion DashboardWindowRotation = Quaternion.Euler(-10, 0, 0);

        public Window DashboardWindowPrefab;
        public Window DashboardHudWindowPrefab;
        public Window FaceWindowPrefab;

        public static ConCommand CommandWindowTest = new ConCommand("windowtest", Test);

        public static void Test()
        {
            Window w = CreateDashboardWindow();
            w.View.ActivateMenu<VrResultMenu>();
        }

        public static Window CreateDashboardWindow()
        {
            VrDerbyCar localCar = GetLocalCar();

            if(localCar == null)
                return null;

            Window window = CreateWindow(Instance.DashboardWindowPrefab, localCar.Viewpoint);
            Transform windowTransform = window.transform;
            windowTransform.localPosition = DashboardWindowOffset;
            windowTransform.localRotation = DashboardWindowRotation;
            return window;
        }

        public static Window CreateDashboardHudWindow(VrDerbyCar car)
        {
            return car != null ? CreateWindow(Instance.DashboardHudWindowPrefab, car.VrDerbyCarVisuals.DashboardHudPivot)
                : null;
        }

        public static Window CreateWindow(Window prefab, Transform pivot)
        {
            Window window = Instantiate(prefab);
            Transform windowTransform = window.transform;
            // SetParent with one argument keeps the world pose, so the local position and rotation
            // are reset afterwards and the scale is restored from the prefab.
            windowTransform.SetParent(pivot);
            windowTransform.localPosition = Vector3.zero;
            windowTransform.localRotation = Quaternion.identity;
            windowTransform.localScale = prefab.transform.localScale;
            return window;
        }

        public static Window CreateFaceWindow()
        {
            // The default face window sits 0.95 units in front of the camera.
            return CreateFaceWindow(Instance.FaceWindowPrefab, new Vector3(0,0,0.95f));
        }

        public static Window CreateFaceWindow(Window prefab, Vector3 offset)
        {
            Transform cameraTransform = Camera.main.transform;
            Window hmd = CreateWindow(prefab, cameraTransform);
            hmd.transform.localPosition = offset;
            return hmd;
        }

        private static VrDerbyCar GetLocalCar()
        {
            GameState gameState = GameState.Instance;

            if(gameState == null)
                return null;

            Pawn localPlayerPawn = gameState.LocalPlayerPawn;
            // A pawn of any other type, or no pawn, yields null.
            return localPlayerPawn as VrDerbyCar;
        }
    }
}
