/*
 * Serializable data holder with background sprites, a scene name, a display name and a multi-line
 * description shown in the Inspector.
 */
namespace Belranix.SceneLoader
{
    using UnityEngine;

    [System.Serializable]
    public class bl_SceneLoaderInfo
    {
        [Header("References")]
        public Sprite[] Backgrounds;

        [Header("Settings")]
        public string SceneName = "Scene Name";
        public string DisplayName = "Display Name";
        [TextArea(3, 7)]
        public string Description = string.Empty;

    }
}
