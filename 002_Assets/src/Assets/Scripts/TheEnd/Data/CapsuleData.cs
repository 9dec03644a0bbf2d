/*
 * Holds two prefab arrays, one for player effects and one for stage effects, set in the Unity
 * inspector; Start and Update do nothing.
 */
using UnityEngine;

namespace TheEnd.Data
{
    public class CapsuleData : MonoBehaviour
    {
        public GameObject[] prefabPlayerEffect;

        public GameObject[] prefabStageEffect;

        public CapsuleData()
        {
        }

        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}
