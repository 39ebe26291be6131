/*
 * The Replace context menu adds another PartTrigger to the first child of every PartTrigger found
 * in the listed prefabs. Each part needs at least one child, and each run adds a further
 * component.
 */
using GameScene.ColorsObject;
using UnityEngine;

namespace GameScene.HelpingScripts
{
    [ExecuteInEditMode]
    public class MeshColliderSetter : MonoBehaviour
    {
        public ColoringObject[] Prefabs;

        [ExecuteInEditMode]
        [ContextMenu("Replace")]
        public void Replace()
        {
            foreach (var prefab in Prefabs)
            {
                var parts = prefab.GetComponentsInChildren<PartTrigger>();
                foreach (var part in parts)
                {
                    ReplaceCollider(part);
                }
            }
        }

        void ReplaceCollider(PartTrigger part)
        {
            part.transform.GetChild(0).gameObject.AddComponent<PartTrigger>();
        }
    }
} 
