/*
 * Keeps the stats panel in step with the car selection panel. Each selection event updates the car
 * shown and saves the selection, and Start runs the same handler once so the initial car is shown
 * and saved before any event.
 */
using Derby.Garage.UI;
using DerbyBase.Garage.UI;
using UnityEngine;

namespace Derby.UI.Menus.VR
{
	public class VrGarageMenu : MonoBehaviour
	{
		public CarStatsPanel CarStatsPanel;
		public CarSelectionPanel CarSelectionPanel;

		protected virtual void Awake()
		{
			CarSelectionPanel.OnCarSelected += OnCarSelected;
		}

		protected virtual void Start()
		{
			OnCarSelected();
		}

		private void OnCarSelected()
		{
			CarStatsPanel.Car = CarSelectionPanel.SelectedCar;
			CarSelectionPanel.SaveSelection();
		}
	}
}
