/*
 * Derby profile that adds a selected car kept in PlayerPrefs.
 */
using System.Collections.Generic;
using AlvoLor.Progression.Profile;
using DerbyBase.Actors.Cars.Derby;
using DerbyBase.Garage;
using UnityEngine;

namespace DerbyBase.Progression
{
    public class DerbyPlayerProfile : PlayerProfile
    {
        public static DerbyPlayerProfile Instance
        {
            get
            {
                // Replaces a Main that is null or of the base type, so the first access creates
                // the derby profile.
                if (!(Main is DerbyPlayerProfile))
                {
                    Main = new DerbyPlayerProfile();
                }
                return (DerbyPlayerProfile)Main;
            }
        }

        public DerbyCar SelectedCar
        {
            get
            {
                List<DerbyCar> cars = CarManager.GetCars();
                string id = PlayerPrefs.GetString("SelectedCar", null);
                // Falls back to the first loaded car when nothing is saved or the saved Id no
                // longer matches, so at least one car must exist under Cars.
                return cars.Find(car => car.Id == id) ?? cars[0];
            }
            // PlayerPrefs holds this in memory until Save flushes it to disk.
            set { PlayerPrefs.SetString("SelectedCar", value.Id); }
        }

        public void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
