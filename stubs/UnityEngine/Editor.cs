// Stand-in for the Unity editor's calls that the host uses to set up assets as the inspector
// would (UnityEditor): saving a prefab asset and adding a persistent event listener.
using UnityEngine;
using UnityEngine.Events;

namespace UnityEditor
{
    public static class PrefabUtility
    {
        /// <summary>
        /// The object becomes a prefab asset: out of the scene, no messages, kept across loads;
        /// Resources.Load finds one saved under Assets/Resources/.
        /// </summary>
        public static GameObject SaveAsPrefabAsset(GameObject instanceRoot, string assetPath)
        {
            Engine.SaveAsset(instanceRoot, assetPath);
            return instanceRoot;
        }
    }
}

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        public static void AddPersistentListener(UnityEvent unityEvent, UnityAction call)
        {
            unityEvent.persistent.Add(call);
        }
    }
}
