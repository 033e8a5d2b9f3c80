using UnityEngine;

namespace PlatformerPro
{
    public class CharacterHealthV2 : CharacterHealth
    {
        // The death is handed to the character's die event handler, which opens the die dialog.
        protected override void Die()
        {
            base.Die();
            CDieEventHandler handler = GetComponentInChildren<CDieEventHandler>();
            if (handler != null)
                handler.ShowDieDialog();
        }

        // Back to life with full health; the health bar redraws on the values update.
        public void Revive()
        {
            CurrentHealth = MaxHealth;
            MaxHealth = MaxHealth;
            Debug.Log(name + " revived, health " + CurrentHealth);
        }
    }
}
