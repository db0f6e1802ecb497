// Stand-in for the Invector third-person controller: health, damage, death and walking.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Invector
{
    public class vDamage
    {
        public int damageValue;
        public Vector3 hitPosition;
        public Transform sender;

        public vDamage(int value)
        {
            damageValue = value;
        }
    }
}

namespace Invector.vCharacterController
{
    public class vCharacter : MonoBehaviour
    {
        public int maxHealth = 100;
        public float currentHealth;
        public UnityEvent onDead = new();

        protected void Awake()
        {
            currentHealth = maxHealth;
        }

        public void TakeDamage(vDamage damage)
        {
            if (currentHealth > 0)
            {
                currentHealth = Math.Max(currentHealth - damage.damageValue, 0);
                if (currentHealth == 0)
                {
                    onDead.Invoke();
                }
            }
        }

        public void ChangeHealth(int value) => currentHealth = Math.Min(currentHealth + value, maxHealth);
    }

    public class MoveSpeeds
    {
        public float walkSpeed = 2, runningSpeed = 4, sprintSpeed = 6;
    }

    public class vThirdPersonController : vCharacter
    {
        public MoveSpeeds freeSpeed = new();
        public Vector3 input;

        void Update()
        {
            if (input.magnitude > 0)
            {
                var dir = input * (1 / input.magnitude);
                transform.position += dir * freeSpeed.walkSpeed * Time.deltaTime;
                transform.eulerAngles = new Vector3(0, Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg, 0);
            }
        }
    }
}
