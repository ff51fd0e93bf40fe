/*
 * Tracks a pawn's health: it starts at MaxHealth in Awake, drops with damage but never below zero,
 * and Respawn restores it.
 */
using UnityEngine;

namespace AlvoLor.World.Actors.Pawns
{
    public class Pawn : MonoBehaviour
    {
        public int MaxHealth = 100;

        public int Health { get; private set; }

        public Transform Transform
        {
            get { return transform; }
        }

        protected virtual void Awake()
        {
            Health = MaxHealth;
        }

        public void TakeDamage(int damage)
        {
            // For example, 30 health and 50 damage gives 0.
            Health = Mathf.Max(Health - damage, 0);
        }

        public void Respawn()
        {
            Health = MaxHealth;
        }
    }
}
