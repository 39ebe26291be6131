/*
 * Keeps inactive, pre-built coloring objects for the current level, plus an older group that waits
 * to be destroyed. Init must run before SwitchPool. Each SwitchPool destroys the older group,
 * moves the idle current objects into it and builds three fresh copies of the level's prefab. A
 * returned object rejoins the current stock only if its Number matches the current level.
 * Otherwise it waits with the older group until the next switch destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameScene.ColorsObject{
  public class ColoringObjectPool : MonoBehaviour {

    private static ColoringObjectPool _singelton;

    public static ColoringObjectPool Singelton {
      get { return _singelton; }
      set { _singelton = value; }
    }

    public List<ColoringObject> ColoringObjects;

    private Transform _transf;
    private int _currentLevel;
    private int _poolWidth = 3;


    private List<ColoringObject> _currentObjects;
    private List<ColoringObject> _previousObjects;

    private void Awake() {
      _singelton = this;
    }

    public void Init() {
      _transf = transform;
      _currentObjects = new List<ColoringObject>();
      _previousObjects = new List<ColoringObject>();
    }

    public void SwitchPool(int level) {
      _currentLevel = level;

      // Destroy main texture
      if (_previousObjects.Count > 0) {
        // Destroys the texture on the material of the first ColoringPart of one older object,
        // before the older objects themselves are destroyed.
        DestroyMainTexture(_previousObjects[0]);
      }

      // Remove previous
      for (int i = 0; i < _previousObjects.Count; i++) {Destroy(_previousObjects[i].gameObject);}
      _previousObjects.Clear();

      // Add current to previous group
      for (int i = 0; i < _currentObjects.Count; i++) {
        _previousObjects.Add(_currentObjects[i]);
      }
      _currentObjects.Clear();
      for (int i = 0; i < _poolWidth; i++) {
        _currentObjects.Add(MakeColoringObject(_currentLevel));
      }
    }

    private void DestroyMainTexture(ColoringObject obj) {
      Texture texture = obj.GetComponentInChildren<ColoringPart>().GetComponent<Renderer> ().material.mainTexture;
      Destroy(texture);
    }

    private ColoringObject MakeColoringObject(int level) {
      // Levels start at 1: level 1 uses ColoringObjects[0], and level 0 or a level past the list
      // throws.
      ColoringObject col = Instantiate(ColoringObjects[level - 1]);
      col.transform.parent = _transf;
      col.Number = level;
      col.gameObject.SetActive(false);
      return col;
    }

    public ColoringObject GetColoringObject() {
      // The last idle object goes out first. With no idle object left the index is -1 and the call
      // throws.
      ColoringObject col = _currentObjects[_currentObjects.Count - 1];
      _currentObjects.RemoveAt(_currentObjects.Count - 1);
      col.gameObject.SetActive(true);
      col.transform.parent = null;
      return col;
    }

    public void TakeColoringObject(ColoringObject obj) {
      if (obj.Number != _currentLevel) {
        _previousObjects.Add(obj);
      } else {
        _currentObjects.Add(obj);
        obj.transform.parent = _transf;
        obj.gameObject.SetActive(false);
      }
    }

  }
}
