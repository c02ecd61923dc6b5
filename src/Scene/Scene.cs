/*
 * Declares scene data types: a loading-type enum, a scene configuration struct, base component
 * categories, and a struct holding a back scene's object, its BaseScene and name.
 */
using UnityEngine;

namespace Scene
{
    public enum ELoadingType
    {
      /// <summary>
      /// Being 0, eLogin2Main is the default ELoadingType value.
      /// </summary>
      eLogin2Main = 0,
    }

    public struct SceneConfig
    {
        public string sceneName;
        public int nType;
        public int nOpenType;
        public int battleScene;
        public string sHttp;
        public int nVersion;
    }

    public enum eBaseCompent
    {
        Cameras,
        UIRoot,
        Lights,
        World,
        DynamicObjects,
    }

    public struct BackSceneData
    {
        public GameObject backScene;
        public BaseScene backSceneMono;
        public string backSceneName;
    }
}
