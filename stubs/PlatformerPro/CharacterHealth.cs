// Replacement for the PlatformerPro plug-in's CharacterHealth: health, max health, damage, death event.
using System;
using UnityEngine;

namespace PlatformerPro
{
    public class HealedEventArgs : EventArgs
    {
        public int Amount { get; }
        public HealedEventArgs(int amount) { Amount = amount; }
    }

    public class CharacterHealth : MonoBehaviour
    {
        [SerializeField] protected int maxHealth = 100;
        [SerializeField] protected int health = 100;
        protected bool invulnerable;
        public event EventHandler<HealedEventArgs> MaxValuesUpdated;
        public event EventHandler Died;

        public int MaxHealth
        {
            get => maxHealth;
            set
            {
                maxHealth = value;
                health = Math.Min(health, value);
                MaxValuesUpdated?.Invoke(this, new HealedEventArgs(value));
            }
        }

        public int CurrentHealth { get => health; set => health = Mathf.Clamp(value, 0, maxHealth); }
        public float CurrentHealthAsPercentage => maxHealth > 0 ? (float)health / maxHealth : 0f;
        public bool IsDead => health <= 0;

        public void SetInvulnerable() { invulnerable = true; }

        public virtual void Damage(int amount)
        {
            if (invulnerable || IsDead) return;
            CurrentHealth -= amount;
            Debug.Log(name + " damaged " + amount + ", health " + health);
            if (IsDead) Die();
        }

        public virtual void Kill()
        {
            if (IsDead) return;
            health = 0;
            Die();
        }

        protected virtual void Die()
        {
            Debug.Log(name + " died");
            Died?.Invoke(this, EventArgs.Empty);
        }
    }
}
