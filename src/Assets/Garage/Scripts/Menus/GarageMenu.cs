/*
 * Garage menu that shows stats for the car held in MainMenuManager.CarPrefab. Picking a car in the
 * selection panel refreshes the stats panel. Saving a choice also flashes a "<name> SELECTED!"
 * label. Awake hooks both panel events, hides that label and pulses the upcoming-features text
 * forever.
 */
using DerbyBase.Actors.Cars.Derby;
using DerbyBase.Garage.UI;
using DerbyBase.UI.Menus;
using Derby.UI;
using AlvoLor.UI;
using AlvoLor.VR.Wrappers;
using UnityEngine;
using UnityEngine.UI;

namespace Derby.Garage.UI.Menus {
    public class GarageMenu : DerbyMenu {
        public CarStatsPanel CarStatsPanel;
        public CarSelectionPanel CarSelectionPanel;
        public Text SelectedText;
        public Text UpcomingFeaturesText;

        public DerbyCar SelectedCar {
            get { return MainMenuManager.CarPrefab; }
        }

        protected override void Awake() {
            base.Awake();
            CarSelectionPanel.OnCarSelected += UpdateStatsPanel;
            CarSelectionPanel.OnCarSelectionSaved += OnCarSelectionSaved;

            // The label starts fully transparent, so it only appears through the fade-in/out run
            // on save.
            Color color = SelectedText.color;
            color.a = 0;
            SelectedText.color = color;
            
            UiEffects.Pulsate(UpcomingFeaturesText, 1.2f, float.PositiveInfinity, Vector3.one * 1.1f);
        }

        private void OnCarSelectionSaved() {
            UpdateStatsPanel();

            SelectedText.text = string.Format("{0} SELECTED!", SelectedCar.name);
            UiEffects.FadeInOut(SelectedText, 0.2f, 0.5f, 0.5f, Vector3.one * 3, Vector3.one);
        }

        private void UpdateStatsPanel() {
            CarStatsPanel.Car = SelectedCar;
        }
    }
}
