/*
 * Runs one pooled shot from loading to its return to the pool. Init colors the bullet for a
 * GameColor and resets its trail and explosion effects; Weapon moves it into place, and Go starts
 * a chain of BulletState legs along -z. At the check point a raycast picks the path: a miss flies
 * 22 units further, recharges the weapon and returns to BulletPool; a hit notifies the struck
 * PartTrigger, moves to the interact point, where it explodes if RightShot is set, then moves on
 * to the hide point and returns.
 */
using UnityEngine;
using GameScene.ColorsObject;
using GameScene.ColorsObject.Delivery;
using GameScene.AudioManaging;

namespace GameScene.WeaponScripts
{
    public class Bullet : MonoBehaviour, IPoolable
    {
        public GameColor Color;
        public float Speed;

        public MeshRenderer MeshRenderer;

        public ParticleSystem[] ExplosionPrefabs;
        public Transform ExplosionPosition;
        private ParticleSystem[] _explosions;

        public ParticleSystem[] TrailParticles;
        private ParticleSystem[] _allParticles;
        public Transform Trail;

        public GameObject IceFlashPrefab;

        private Transform _transf;
        private Transform _checkTargetPoint;
        private Transform _interactPoint;
        private Transform _hidePoint;
        private float _distance;
        private bool _targetChecked;
        private bool _moveAway;

        private float _defualtTrailLifeTime;
        private float _minTrailLifeTime;

        private BulletState _state;
        private Weapon _weapon;
        private Transform _trailEffect;

        public bool RightShot;

        /// <summary>
        /// Runs once per pooled instance; the explosions are created here and reused across shots
        /// rather than made per hit.
        /// </summary>
        private void Awake()
        {
            _allParticles = GetComponentsInChildren<ParticleSystem>();
            // The first trail particle's lifetime becomes the default that Init restores after
            // SmoothyTrail has set it to zero.
            _defualtTrailLifeTime = TrailParticles[0].startLifetime;
            _minTrailLifeTime = 0;

            _explosions = new ParticleSystem[ExplosionPrefabs.Length];
            for (int i = 0; i < _explosions.Length; i++)
            {
                _explosions[i] = Instantiate(ExplosionPrefabs[i], ExplosionPosition.position, Quaternion.identity);
            }
        }

        /// <summary>
        /// Reattaches every explosion to ExplosionPosition at zero offset, undoing the detachment
        /// in Explode, then recolors only the given system and its children.
        /// </summary>
        private void PrepareExplotion(ParticleSystem particle)
        {
            for (int i = 0; i < _explosions.Length; i++)
            {
                _explosions[i].transform.parent = ExplosionPosition;
                _explosions[i].transform.localPosition = Vector3.zero;
            }

            ParticleSystem[] particleSystems = particle.GetComponentsInChildren<ParticleSystem>();
            if (particleSystems != null && particleSystems.Length > 0)
            {
                for (int i = 0; i < particleSystems.Length; i++)
                {
                    ChangeExplotionColor(particleSystems[i]);
                }
            }
        }

        /// <summary>
        /// Colors over lifetime from white through the bullet color at the midpoint back to white,
        /// with alpha going 0, 1, 0 so particles fade in and out; reads MeshRenderer.material, so
        /// Init must set the material first.
        /// </summary>
        private void ChangeExplotionColor(ParticleSystem particle)
        {
            ParticleSystem.ColorOverLifetimeModule colorModule = particle.colorOverLifetime;
            colorModule.enabled = true;

            Gradient gradient = new Gradient();
            gradient.SetKeys(new GradientColorKey[]
            {
                    new GradientColorKey(UnityEngine.Color.white,0),
                    new GradientColorKey(MeshRenderer.material.color, 0.5f),
                    new GradientColorKey(UnityEngine.Color.white, 1)
            },
            new GradientAlphaKey[]
            {
                    new GradientAlphaKey(0f, 0),
                    new GradientAlphaKey(1f, 0.5f),
                    new GradientAlphaKey(0f, 1)
            });

            colorModule.color = gradient;
            particle.startColor = MeshRenderer.material.color;
        }

        /// <summary>
        /// Prepares a pooled bullet for a new shot and must run before Go, which reads the
        /// transforms stored here.
        /// </summary>
        public void Init(GameColor color, Transform checkTargetPoint, Transform interactPoint, Transform hidePoint, Weapon weapon)
        {
            Color = color;
            _transf = transform;
            _checkTargetPoint = checkTargetPoint;
            _interactPoint = interactPoint;
            _hidePoint = hidePoint;
            _weapon = weapon;

            Trail.parent = _transf;

            // Stays black if no entry matches color; the mesh then keeps whatever material it
            // already had.
            Color materialColor = UnityEngine.Color.black;

            GameColorMaterial[] colorMaterials = MaterialsContainer.Singelton.ColorMaterials;
            for (int i = 0; i < colorMaterials.Length; i++)
            {
                if (colorMaterials[i].GameColor == color)
                {
                    MeshRenderer.material = colorMaterials[i].Material;
                    materialColor = colorMaterials[i].Material.color;
                    break;
                }
            }

            for (int i = 0; i < _allParticles.Length; i++)
            {
                _allParticles[i].GetComponent<Renderer>().material.color = materialColor;
            }

            // Undoes SmoothyTrail from the previous shot: reattach, loop again and restore the
            // default lifetime.
            for (int i = 0; i < TrailParticles.Length; i++)
            {
                TrailParticles[i].transform.parent = _transf;
                TrailParticles[i].loop = true;
                TrailParticles[i].startLifetime = _defualtTrailLifeTime;
                TrailParticles[i].transform.localPosition = Vector3.zero;
                TrailParticles[i].Play();
            }

            PrepareExplotion(_explosions[0]);
        }

        /// <summary>
        /// Creates a fresh ice-flash trail for each shot, tinted with the bullet color and
        /// destroyed in Reset, then starts the first leg toward the check point's z.
        /// </summary>
        public void Go()
        {
            _trailEffect = Instantiate(IceFlashPrefab).transform;
            _trailEffect.parent = _transf;
            _trailEffect.localPosition = Vector3.zero;
            _trailEffect.GetComponent<TrailRenderer>().material.SetColor("_TintColor", MeshRenderer.material.color);
            _state = new BulletState(transform, _checkTargetPoint.position.z, Speed);
            _state.OnTargetPosition += OnCheckTargetPointPosition;
        }

        /// <summary>
        /// Each leg gets a new BulletState, and the handler detaches from the old one, which has
        /// already fired.
        /// </summary>
        private void OnCheckTargetPointPosition()
        {
            _state.OnTargetPosition -= OnCheckTargetPointPosition;
            RaycastHit hit;
            if (!IsCheckSomeColoringPart(out hit))
            {
                // Miss: keeps going 22 units past the current z, for example from z 3 to -19,
                // before OnFlyAway.
                _state = new BulletState(_transf, (_transf.position.z - 22), Speed);
                _state.OnTargetPosition += OnFlyAway;
                return;
            }
            else
            {
                // Hit: any collider leads here, but only one that has a PartTrigger is told about
                // this bullet.
                _state = new BulletState(_transf, _interactPoint.position.z, Speed);
                _state.OnTargetPosition += OnComeToInteractPoint;

                PartTrigger part = hit.collider.GetComponent<PartTrigger>();
                if (part != null)
                {
                    part.Activate(this);
                }

                // Detaches the trail particles, stops their looping and zeroes their lifetime, so
                // the trail left behind stays in place and dies out instead of following the
                // bullet.
                SmoothyTrail();
            }
        }

        private void OnComeToInteractPoint()
        {
            _state.OnTargetPosition -= OnComeToInteractPoint;
            _state = new BulletState(_transf, _hidePoint.position.z, Speed);
            _state.OnTargetPosition += OnComeToEndPoint;
            // Explodes only if RightShot is true when the interact point is reached.
            if (RightShot)
            {
                Explode();
            }
        }

        private void OnFlyAway()
        {
            // Only the miss path recharges here; after a hit, Weapon recharges on the target's
            // PartlyPainted event instead.
            _weapon.Recharge();
            _state.OnTargetPosition -= OnFlyAway;
            Reset();
        }

        private void OnComeToEndPoint()
        {
            _state.OnTargetPosition -= OnComeToEndPoint;
            Reset();
        }

        /// <summary>
        /// _state is null until the first Go; a finished leg stays assigned but no longer moves the
        /// bullet.
        /// </summary>
        private void FixedUpdate()
        {
            if (_state != null)
            {
                _state.Move();
            }
        }

        private bool IsCheckSomeColoringPart(out RaycastHit hit)
        {
            // Casts from the bullet's position along -z with no distance limit; Ray normalizes the
            // (0, 0, -2) direction.
            Ray pointThrow = new Ray(_transf.position, new Vector3(0, 0, -2));
            return Physics.Raycast(pointThrow, out hit);
        }

        private void SmoothyTrail()
        {
            for (int i = 0; i < TrailParticles.Length; i++)
            {
                ParticleSystem particle = TrailParticles[i];
                particle.transform.parent = null;
                particle.loop = false;
                TrailParticles[i].startLifetime = _minTrailLifeTime;
            }
        }

        /// <summary>
        /// Detaches the explosions so they keep playing where the bullet was while it moves on;
        /// PrepareExplotion reattaches them on the next shot.
        /// </summary>
        private void Explode()
        {
            for (int i = 0; i < _explosions.Length; i++)
            {
                _explosions[i].transform.parent = null;
                _explosions[i].Play(true);
            }
        }

        /// <summary>
        /// Returns the bullet to BulletPool, which deactivates it; the trail is unparented first so
        /// it is not deactivated along with the bullet.
        /// </summary>
        public void Reset()
        {
            if (_trailEffect != null)
            {
                Destroy(_trailEffect.gameObject);
            }
            Trail.parent = null;
            BulletPool.Singelton.TakeBullet(this);
        }
    }
}
