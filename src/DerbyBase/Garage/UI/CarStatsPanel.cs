/*
 * The write-only Car property fills the panel with the car's object name, max health and steering
 * angle, rounded to whole degrees so 35.4 shows as 35.
 */
using DerbyBase.Actors.Cars.Derby;
using UnityEngine;
using UnityEngine.UI;

namespace DerbyBase.Garage.UI
{
    public class CarStatsPanel : MonoBehaviour
    {
        public Text NameText;
        public Text StatsText;

        public DerbyCar Car
        {
            set
            {
                NameText.text = value.name;
                StatsText.text = string.Format("Health {0}, steering {1:0} deg", value.MaxHealth, value.MaxSteerAngle);
            }
        }
    }
}
