/*
 * Drives a horizontal carousel by sliding the Content rect so that the selected node sits at the
 * origin. The buttons step the selection by one, SetSelectedNode validates and records it, and
 * Update eases Content toward that index's position each frame unless SkipLerping snaps it there.
 * SetCapacity must be called first, because with a capacity of zero every selection is rejected.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AlvoLor.UI.Components
{
    public class Carousel : MonoBehaviour
    {
        public Button PreviousButton;
        public Button NextButton;
        public RectTransform Content;
        public float NodeSpacing = 300;

        private int capacity;
        private int selectedIndex;

        public event Action<int> OnSelectionChanged;

        protected virtual void Awake()
        {
            PreviousButton.onClick.AddListener(() => Step(-1));
            NextButton.onClick.AddListener(() => Step(1));
        }

        protected virtual void Update()
        {
            // Moves a deltaTime*10 fraction of the remaining gap each frame, so the slide slows
            // near the target; index 2 with spacing 300 targets x = -600.
            Content.localPosition = Vector3.Lerp(Content.localPosition, NodePosition(), Time.deltaTime * 10);
        }

        public void SetCapacity(int count, int selectedIndex)
        {
            capacity = count;
            this.selectedIndex = selectedIndex;
        }

        public void SkipLerping()
        {
            Content.localPosition = NodePosition();
        }

        public void SetSelectedNode(int index, bool animate)
        {
            // Steps past either end are ignored and raise no event.
            if (index < 0 || index >= capacity)
            {
                return;
            }
            selectedIndex = index;
            if (!animate)
            {
                SkipLerping();
            }
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged(index);
            }
        }

        private void Step(int step)
        {
            SetSelectedNode(selectedIndex + step, true);
        }

        private Vector3 NodePosition()
        {
            return new Vector3(-selectedIndex * NodeSpacing, 0, 0);
        }
    }
}
