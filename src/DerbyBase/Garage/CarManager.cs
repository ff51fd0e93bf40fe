/*
 * Loads every DerbyCar asset under the Resources folder Cars into a new list on each call.
 */
using System.Collections.Generic;
using DerbyBase.Actors.Cars.Derby;
using UnityEngine;

namespace DerbyBase.Garage
{
    public static class CarManager
    {
        public static List<DerbyCar> GetCars()
        {
            return new List<DerbyCar>(Resources.LoadAll<DerbyCar>("Cars"));
        }
    }
}
