/*
 * Creates one icon per coloring object in the pool and lays them out in a grid inside the scroll
 * content. Prepare clears earlier icons, creates new ones sized from the content width and
 * connects each button to the click sound. It makes the rim 25% larger, places the icons row by
 * row and sets the content height to fit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameScene.ColorsObject;
using UnityEngine;
using UnityEngine.UI;

namespace GameScene.UI.LevelSelection
{
    public class LevelsMenuPreparer : MonoBehaviour
    {
        public int IconInLine;
        public GameObject IconPrefab;
        public Transform Content;
        public SelectionDisplayer Rim;
        public AudioSource ClickSoundSource;

        private List<GameObject> _icons;

        private float _horizPad = 20;
        private float _vertPad = 35;

        public List<GameObject> Prepare()
        {
            CleanIcons();
            int iconsCount = FindObjectOfType<ColoringObjectPool>().ColoringObjects.Count;
            MakeIcons(iconsCount);
            SetPositions();
            return _icons;
        }

        private void CleanIcons()
        {
            if (_icons != null)
            {
                for (int i = 0; i < _icons.Count; i++)
                {
                    DestroyImmediate(_icons[i]);
                }
                _icons.Clear();
            }
            else
                _icons = new List<GameObject>();
        }

        private void MakeIcons(int count)
        {
            Vector2 size = GetCorrectedSize();
            for (int i = 0; i < count; i++)
            {
                GameObject icon = Instantiate(IconPrefab);
                icon.transform.SetParent(Content);
                icon.GetComponent<RectTransform>().sizeDelta = size;
                icon.GetComponent<Button>().onClick.AddListener(ClickSoundSource.Play);
                _icons.Add(icon);
            }
            Rim.GetComponent<RectTransform>().sizeDelta = size*1.25f;
        }

        Vector2 GetCorrectedSize()
        {
            Rect size = Content.GetComponent<RectTransform>().rect;
            // Icons are square, sized by the content width divided into IconInLine + 1 parts; e.g.
            // a width of 1000 with 4 per line gives 200 x 200.
            return new Vector2(size.width / (IconInLine+1), size.width / (IconInLine+1));
        }

        private void SetPositions()
        {
            Rect iconRect = _icons[0].GetComponent<RectTransform>().rect;

            Vector3 firstElementPos = Content.position + // world coordinates, not local, hardcode ahead
                                      new Vector3(_horizPad, -_vertPad) + // paddings initialize
                                      new Vector3(iconRect.width / 2, -iconRect.height / 2); // pivot point at center

            // This is the step from one icon centre to the next: the width left after icons and
            // both side pads, spread over the gaps, plus one icon width. For 1000, four icons of
            // 200 and a pad of 20, that is 160 / 3 + 200 ≈ 253.3, and the same step is used
            // vertically.
            float paddingsBetween = (((RectTransform)Content).rect.width - IconInLine*iconRect.width - 2*_horizPad) /
                                    (IconInLine - 1) + iconRect.width;

            int iterator = 0;

            // Counts full rows only: 10 icons at 4 per line gives 2, so rows 0 to 2 are visited
            // and the last row holds 2 icons.
            int lines = (int)(_icons.Count/(float)IconInLine);
            // Content height is the step times (lines + 1.3); for the example, 253.3 * 3.3 ≈ 836.
            CorrectContentPanelSize(paddingsBetween * (lines + 1.3f)); 
            for (int i = 0; i <= lines && iterator < _icons.Count; i++)
            {
                for (int j = 0; j < IconInLine; j++)
                {
                    _icons[iterator].transform.position = firstElementPos + new Vector3(j*paddingsBetween, -i*paddingsBetween);
                    iterator++;
                    // Stops the row as soon as every icon is placed.
                    if(iterator == _icons.Count)
                        break;
                }
            }

        }

        private void CorrectContentPanelSize(float height)
        {
            var contentRect = (RectTransform)Content;
            contentRect.sizeDelta = new Vector2(contentRect.sizeDelta.x, height);
        }
    }
}
