/*
 * Keeps a visibility flag that Show sets and Hide and Reset clear, and that IsVisible reports; the
 * other methods do nothing.
 */
using UnityEngine;

namespace TheEnd.Boss
{
    public class BossTarget : MonoBehaviour
    {
        private bool isVisibleFlag;

        public BossTarget()
        {
        }

        public void Initialize()
        {
        }

        public void Show()
        {
            isVisibleFlag = true;
        }

        public void Hide()
        {
            isVisibleFlag = false;
        }

        /// <summary>
        /// Unity also calls a public Reset when the component is added or reset in the editor, and
        /// here it only clears the flag.
        /// </summary>
        public void Reset()
        {
            isVisibleFlag = false;
        }

        public void Start()
        {
        }

        public void PlayTargetSe()
        {
        }

        public bool IsVisible()
        {
            return isVisibleFlag;
        }

        public void Update()
        {
        }
    }
}
