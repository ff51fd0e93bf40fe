/*
 * Lets the player browse a carousel of cars and save one as the profile's chosen car. Awake wires
 * the carousel's selection event and the select button, and loads the car list. Start then sizes
 * the carousel and snaps it to the car already shown. Browsing sets SelectedCar, which is stored
 * in MainMenuManager rather than here. Saving writes that car to DerbyPlayerProfile. Both paths
 * call Refresh, which fades the select button depending on whether the browsed car differs from
 * the saved one.
 */
using DerbyBase.Actors.Cars.Derby;
using DerbyBase.Garage;
using DerbyBase.Progression;
using AlvoLor.Analytics;
using AlvoLor.UI;
using AlvoLor.UI.Components;
using AlvoLor.UI.Menus;
using System;
using System.Collections.Generic;
using Derby.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Derby.Garage.UI
{
    public class CarSelectionPanel : MonoBehaviour
    {
        // ------------------ Properties ------------------
        public Transform CarSpawnPoint
        {
            get { return MainMenuManager.Instance.CarSpawnPoint; }
        }

        /// <summary>
        /// Has no backing field. Reads and writes go through MainMenuManager's car prefab, so this
        /// panel and the main menu share the browsed car.
        /// </summary>
        public DerbyCar SelectedCar
        {
            get { return MainMenuManager.CarPrefab; }
            set { MainMenuManager.SetCarPrefab(value); }
        }

        // ------------------ Unity fields ------------------
        public Carousel Carousel;
        public Button BuyCarButton;
        public Button SelectCarButton;

        // ------------------ Private fields ------------------
        private List<DerbyCar> selectableCars;

        // ------------------ Events ------------------
        public Action OnCarSelected;
        /// <summary>
        /// Raised only after the profile has been saved, never when the save is skipped for a null
        /// car.
        /// </summary>
        public Action OnCarSelectionSaved;

        // ------------------ Methods ------------------
        protected virtual void Awake()
        {
            // Carousel changes are routed into SetSelectedCar, so each browse updates SelectedCar,
            // refreshes the button and raises OnCarSelected.
            Carousel.OnSelectionChanged += SetSelectedCar;
            SelectCarButton.onClick.AddListener(SaveSelection);
            // The list must be filled here, before Start indexes into it.
            selectableCars = CarManager.GetCars();
            BuyCarButton.gameObject.SetActive(false);
            SelectCarButton.gameObject.SetActive(true);
        }

        protected virtual void Start()
        {
            // IndexOf gives -1 when the shown car is not in the list. Max turns that into 0, so
            // the carousel opens on the first car.
            int index = Mathf.Max(selectableCars.IndexOf(SelectedCar), 0);
            Carousel.SetCapacity(selectableCars.Count, index);
            // Jumps straight to the start index with no animation.
            Carousel.SkipLerping();
        }

        public void SetCarIndex(int index)
        {
            Carousel.SetSelectedNode(index, false);
        }

        private int GetCarIndex(DerbyCar car)
        {
            // A null car returns -1, the same value IndexOf returns for a car that is not listed.
            if (car == null)
            {
                return -1;
            }

            return selectableCars.IndexOf(car);
        }

        public void SetSelectedCar(DerbyCar carPrefab)
        {
            int index = GetCarIndex(carPrefab);
            if (index == -1)
            {
                return;
            }
            SetSelectedCar(index);
        }

        public void SetSelectedCar(int carIndex)
        {
            // With 5 cars the valid indices are 0 to 4. Indices such as -1 or 5 are ignored
            // silently, and no event is raised.
            if(carIndex < 0 || carIndex > (selectableCars.Count - 1))
            {
                return;
            }

            SelectedCar = selectableCars[carIndex];
            Refresh();
            if (OnCarSelected != null)
            {
                OnCarSelected();
            }
        }

        public void SaveSelection()
        {
            if (SelectedCar == null)
            {
                Debug.LogWarning("Can't save car selection because no car is selected.");
                return;
            }

            var profile = DerbyPlayerProfile.Instance;
            profile.SelectedCar = SelectedCar;
            // After saving, the profile's car equals SelectedCar, so Refresh passes false to
            // FadeButton.
            profile.Save();
            Refresh();

            AnalyticsManager.SetDimension(1, SelectedCar.Id);

            if (OnCarSelectionSaved != null)
            {
                OnCarSelectionSaved();
            }
        }

        private void Refresh()
        {
            // The second argument is true only while the browsed car differs from the saved one.
            UiEffects.FadeButton(SelectCarButton, DerbyPlayerProfile.Instance.SelectedCar != SelectedCar, 15f);
        }
    }//end of class
}//end of namespace
