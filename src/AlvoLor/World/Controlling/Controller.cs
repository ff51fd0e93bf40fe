/*
 * Holds the pawn this controller drives and its input object. Possess swaps the pawn and raises
 * OnPossessPawn with the new pawn first and the old one second, even if the two are the same.
 */
using System;
using AlvoLor.Input;
using AlvoLor.World.Actors.Pawns;
using UnityEngine;

namespace AlvoLor.World.Controlling
{
    public class Controller : MonoBehaviour
    {
        public event Action<Pawn, Pawn> OnPossessPawn;

        public ControllerInput ControllerInput { get; } = new ControllerInput();

        public Pawn Pawn { get; private set; }

        public bool InputEnabled { get; set; } = true;

        public void Possess(Pawn pawn)
        {
            Pawn oldPawn = Pawn;
            Pawn = pawn;
            if (OnPossessPawn != null)
            {
                OnPossessPawn(pawn, oldPawn);
            }
        }
    }
}
