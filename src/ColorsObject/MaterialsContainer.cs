/*
 * Lazily created singleton pool of materials, all built from the shader of the first
 * ColorMaterials entry. The Singelton getter finds the scene instance and initialises it on first
 * access. Start registers and initialises the instance only if no access happened earlier.
 * GetMaterial pops from the pool and creates one more material when it is empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameScene.ColorsObject
{
    public class MaterialsContainer : MonoBehaviour
    {
        private static MaterialsContainer _singelton;
        public static MaterialsContainer Singelton
        {
            get
            {
                if (_singelton == null)
                {
                    _singelton = FindObjectOfType<MaterialsContainer>();
                    // Start skips Init when this getter already ran, so the pool is built once.
                    _singelton.Init();
                }
                return _singelton;
            }
        }

        public int PoolWidth = 20;
        private Shader _shader;
        List<Material> _materials;

        public GameColorMaterial[] ColorMaterials;

        private void Start()
        {
            if (_singelton == null)
            {
                _singelton = this;
                Init();
            }
        }

        private void Init()
        {
            // ColorMaterials needs at least one entry; only its shader is taken.
            _shader = ColorMaterials[0].Material.shader;
            _materials = new List<Material>();
            ExtendPool(PoolWidth);
        }

        private void ExtendPool(int count)
        {
            for (int i = 0; i < count; i++)
            {
                _materials.Add(new Material(_shader));
            }
        }

        public Material GetMaterial()
        {
            if (_materials.Count == 0)
                ExtendPool(1);

            // Taking the last element means RemoveAt shifts nothing.
            Material temp = _materials[_materials.Count - 1];
            _materials.RemoveAt(_materials.Count - 1);
            return temp;
        }
    }
}
