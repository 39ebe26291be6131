/*
 * A pooled model made of ColoringParts that judges each burst of hits. Init hooks every part's
 * Hitted event and adds one colour to YetUnpaintedColors per delayed step. The first hit schedules
 * a delayed check, which either marks one freshly painted part Painted and strikes its colour off,
 * or explodes the model when no part was painted. PartlyPainted, PaintedFull and Exploded report
 * the outcome. Reset staggers the part resets, strips all event subscribers and returns the object
 * to ColoringObjectPool.
 */
using System;
using System.Collections.Generic;
using GameScene.ColorsObject.Delivery;
using GameScene.ColorsObject.Rotation;
using GameScene.GameControlling;
using GameScene.HelpOptimization;
using GameScene.HelpingScripts;
using GameScene.WeaponScripts;
using UnityEngine;

namespace GameScene.ColorsObject {
  public class ColoringObject : MonoBehaviour, IPoolable {
    [HideInInspector]
    public int Number;

    public ColoringPart[] Parts;
    public Transform ExplotionPosition;
    public ParticleSystem[] ExplotionPrefabs;
    public Material WinMaterial;

    public RotationController RotationController;

    [HideInInspector]
    public List<GameColor> YetUnpaintedColors = new List<GameColor>();

    private GameColor[] _allColors;
    private Transform _transf;
    private Vector3 _defaultScale;
    private Vector3 _startRotation;
    private bool _checkResult;
    private bool _listingColors;

    private ParticleSystem[] _explosionParticles;
    public event Action<ColoringObject> PartlyPainted;
    public event Action<ColoringObject> PaintedFull;
    public event Action<ColoringObject> Exploded;

    private void Awake() {
      _transf = transform;
      _defaultScale = _transf.localScale;
      _startRotation = _transf.eulerAngles;

      // Each explosion effect is created once per object and kept as a child, so it follows the
      // model until Explode detaches it.
      _explosionParticles = new ParticleSystem[ExplotionPrefabs.Length];

      for (int i = 0; i < _explosionParticles.Length; i++) {
        _explosionParticles[i] = Instantiate(ExplotionPrefabs[i], ExplotionPosition.position, 
                                                             Quaternion.identity);
        _explosionParticles[i].transform.parent = _transf;
      }

      for (int i = 0; i < Parts.Length; i++) {
        Parts[i].Init(WinMaterial);
      }

      // This holds one entry per part, in Parts order. A colour shared by two parts appears twice,
      // and OnSomePartPainted removes only one entry per painting.
      _allColors = new GameColor[Parts.Length];
      for (int i = 0; i < Parts.Length; i++) {
        _allColors[i] = Parts[i].Color;
      }

    }

    /// <summary>
    /// This runs on each hand-out from the pool. ColoringPart.Reset removes the Hitted
    /// subscriptions added here, so reuse does not stack them.
    /// </summary>
    public void Init(AlleviationChecker alleviationChecker) {
      RotationController.Init(alleviationChecker);
      _listingColors = true;
      CoroutineSimulator.Singelton.Run(InitUnpaitedColor, 5);

      for (int i = 0; i < Parts.Length; i++) {
        Parts[i].Hitted += OnPartHitted;
      }
    }

    private void InitUnpaitedColor() {
      // Count doubles as the next index, so this needs Parts to be non-empty and stops once every
      // colour is listed, or once Reset has emptied the list.
      if (!_listingColors) { return; }
      YetUnpaintedColors.Add(_allColors[YetUnpaintedColors.Count]);

      if (YetUnpaintedColors.Count < _allColors.Length) {
        CoroutineSimulator.Singelton.Run(InitUnpaitedColor, 5);                  
      }
    }

    private void OnPartHitted(ColoringPart obj,Bullet bullet) {
      // Only the first hit of a burst schedules a check, and hits that arrive before it runs add
      // nothing. The check gets that first bullet and sets its RightShot.
      if (!_checkResult) {
        CoroutineSimulator.Singelton.Run(() => { CheckResults(bullet); }, 2);
        _checkResult = true;
      }
    }

    private void CheckResults(Bullet bullet) {
      _checkResult = false;

      bool rightShot = false;
      // A hit counts as right if any part reached PaintedJustNow. ColoringPart sets that state
      // only when an unpainted part is struck by a bullet of its own colour.
      for (int i = 0; i < Parts.Length; i++) {
        if (Parts[i].State != PartState.PaintedJustNow) { continue; }
        rightShot = true;
        break;
      }
      bullet.RightShot = rightShot;
 
      if (rightShot) {
        ColoringPart part = null;
        // Each check promotes only the first freshly painted part. Any other part still in
        // PaintedJustNow keeps that state until a later check.
        for (int i = 0; i < Parts.Length; i++) {
          if (Parts[i].State != PartState.PaintedJustNow) { continue;}
          part = Parts[i];
          part.State = PartState.Painted;
          break;
        }
        
        OnSomePartPainted(part);

      } else {
        AudioManaging.AudioCenter.Instance.Play(AudioManaging.AudioCenter.Instance.Lose);

        // The explosion is tinted with the material registered for the bullet's colour, looked up
        // by the GameColor's integer value.
        Explode(MaterialsContainer.Singelton.ColorMaterials[(int)bullet.Color].Material.color);
        if (Exploded != null) { Exploded(this); }
      }
    }

    private void OnSomePartPainted(ColoringPart part) {
      for (int i = 0; i < YetUnpaintedColors.Count; i++) {
        if (YetUnpaintedColors[i] != part.Color) { continue; }
        YetUnpaintedColors.RemoveAt(i);
        break;
      }

      // On the win path, PaintedFull fires before the winning rotation starts, and the Win clip
      // waits AudioCenter.WinDelay.
      if (YetUnpaintedColors.Count > 0) {
        PartlyPainted(this);
        return;
      }

      if (PaintedFull != null) { PaintedFull(this); }
      RotationController.StartWinnigRotation();
     AudioManaging.AudioCenter.Instance.Play(AudioManaging.AudioCenter.Instance.Win, AudioManaging.AudioCenter.Instance.WinDelay );
    }

    private void Explode(Color color) {
      for (int i = 0; i < Parts.Length; i++) {
        Parts[i].Explode();
      }

      for (int i = 0; i < _explosionParticles.Length; i++) {
        _explosionParticles[i].transform.parent = null;
        // sharedMaterial is the material asset itself, so the tint reaches every renderer that
        // uses it.
        _explosionParticles[i].GetComponent<Renderer>().sharedMaterial.color = color;
        _explosionParticles[i].Play();
      }

      CoroutineSimulator.Singelton.Run(Reset, 2.5f);
    }

    public void Reset() {
      // Moving the model to (1000, 1000, 1000) takes it away at once, while its parts are reset
      // over later delayed steps.
      _transf.position = new Vector3(1000, 1000, 1000);
      YetUnpaintedColors.Clear();
      // This stops the delayed colour listing that Init started.
      _listingColors = false;

      for (int i = 0; i < Parts.Length; i++) {
        Parts[i].transform.parent = _transf;
        ResetPart(Parts[i], (i + 1) * 3);
      }

      for (int i = 0; i < _explosionParticles.Length; i++) {
        _explosionParticles[i].transform.parent = _transf;
        _explosionParticles[i].transform.localPosition = Vector3.zero;
      }
      // Each part resets after a delay of (i + 1) * 3, and this final step waits Parts.Length * 5.
      // With 4 parts, the parts reset at 3, 6, 9 and 12 and the object finishes at 20, after the
      // last part.
      CoroutineSimulator.Singelton.Run(ContinueResetObject, Parts.Length + Parts.Length * 4);
    }

    private void ResetPart(ColoringPart part, int frameNumb) {
      CoroutineSimulator.Singelton.Run(part.Reset, frameNumb);
    }

    private void ContinueResetObject() {
      _transf.parent = null;
      _transf.eulerAngles = _startRotation;
      _transf.localScale = _defaultScale;

      // Every subscriber is removed, including the PaintedFull handler that DeliveryCenter adds
      // for moving platforms, so handlers do not pile up across reuses.
      if (Exploded != null) {
        Delegate[] actions = Exploded.GetInvocationList();
        foreach (var a in actions) {
          Exploded -= (Action<ColoringObject>)a;
        }
      }

      if (PaintedFull != null) {
        Delegate[] actions = PaintedFull.GetInvocationList();
        foreach (var a in actions) {
          PaintedFull -= (Action<ColoringObject>)a;
        }
      }

      if ( PartlyPainted != null) {
        Delegate[] actions = PartlyPainted.GetInvocationList();
        foreach (var a in actions) {
          PartlyPainted -= (Action<ColoringObject>)a;
        }
      }

      ColoringObjectPool.Singelton.TakeColoringObject(this);
    }

    private void Update() {
      // Pressing X raises PaintedFull and starts the win rotation without checking any parts and
      // without the Win clip.
      if (Input.GetKeyDown(KeyCode.X)) {
        if ( PaintedFull != null) { PaintedFull(this); }
        RotationController.StartWinnigRotation();
      }
    }

  }
}
