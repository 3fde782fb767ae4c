/*
 * Serializable bundle tying one build piece name to the body material, dye item and skin name used
 * to recolor it, with optional rug materials.
 */
using UnityEngine;

namespace WelreRo
{
    [System.Serializable]
    public class ColorizerPack
    {
        public string buildPieceName;
        public Material body;
        public GameObject dyeItem;
        public string skin;
        public Material rugmain;
        public Material rugdestruction;


        /// <summary>
        /// Takes the material before the name, and the two rug materials default to null when
        /// omitted.
        /// </summary>
        public ColorizerPack(Material body, string buildPieceName, GameObject dyeItem, string skin, Material rugmain = null, Material rugdestruction = null)
        {
            this.buildPieceName = buildPieceName;
            this.body = body;
            this.skin = skin;
            this.dyeItem = dyeItem;
            this.rugmain = rugmain;
            this.rugdestruction = rugdestruction;
        }
    }
}
