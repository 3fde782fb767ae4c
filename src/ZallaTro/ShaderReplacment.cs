/*
 * Repoints materials whose shader name contains "Brivovel" to game shaders of the matching name.
 * ReplaceShadersInObject walks the shared materials of every child renderer and passes each
 * matching material to setProperValue. setProperValue swaps the prefix to "Custom", adjusts
 * particle names with checkNaming and assigns the shader that Shader.Find returns. Both entry
 * points leave materials untouched on a dedicated server. findShadersByName separately collects
 * the listed shaders that Shader.Find resolves.
 */
using HarmonyLib;
using System.Collections.Generic;
using UnityEngine;
namespace ZallaTro
{
    public class ShaderReplacment
    {
        /// <summary>
        /// Names looked up by findShadersByName; names that do not resolve are skipped.
        /// </summary>
        public string[] shaderlist = { "Custom/AlphaParticle", "Custom/Blob", "Custom/Bonemass", "Custom/Clouds", "Custom/Creature", "Custom/Decal", "Custom/Distortion", "Custom/Flow", "Custom/FlowOpaque", "Custom/Grass", "Custom/GuiScroll", "Custom/Heightmap", "Custom/icon", "Custom/InteriorSide", "Custom/LitGui", "Custom/LitParticles", "Custom/mapshader", "Custom/ParticleDecal", "Custom/Piece", "Custom/Player", "Custom/Rug", "Custom/ShadowBlob", "Custom/SkyboxProcedural", "Custom/SkyObject", "Custom/StaticRock", "Custom/Tar", "Custom/Trilinearmap", "Custom/UI/BGBlur", "Custom/Vegetation", "Custom/Water", "Custom/WaterBottom", "Custom/WaterMask", "Custom/Yggdrasil", "Custom/Yggdrasil/root", "Hidden/BlitCopyHDRTonemap", "Hidden/Dof/DepthOfFieldHdr", "Hidden/Dof/DX11Dof", "Hidden/Internal-Loading", "Hidden/Internal-UIRDefaultWorld", "Hidden/SimpleClear", "Hidden/SunShaftsComposite", "Lux Lit Particles/ Bumped", "Lux Lit Particles/ Tess Bumped", "Particles/Standard Surface2", "Particles/Standard Unlit2", "Standard TwoSided", "ToonDeferredShading2017", "Unlit/DepthWrite", "Unlit/Lighting" };
        /// <summary>
        /// Filled only by findShadersByName, which appends, so calling it twice adds each shader
        /// twice.
        /// </summary>
        public List<Shader> shaders = new();

        public void findShadersByName()
        {
            foreach (string shadName in shaderlist)
            {
                Shader shader = Shader.Find(shadName);
                if (shader != null)
                {
                    shaders.Add(shader);
                }
            }
        }
        public void ReplaceShadersInObject(GameObject gameObject)
        {
            if (new ZNet().IsDedicated())
            {
            }
            else
            {
                if (gameObject == null)
                {
                    return;
                }
                Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
                if (renderers == null || renderers.Length == 0)
                {
                    return;
                }
                foreach (Renderer renderer in renderers)
                {
                    // sharedMaterials are the material assets themselves, so changing a shader
                    // here affects every renderer that uses the same material.
                    Material[] sharedMaterials = renderer.sharedMaterials;
                    if (sharedMaterials == null || sharedMaterials.Length == 0)
                    {
                        continue;
                    }
                    fixMaterial(sharedMaterials);
                }
            }
        }
        void fixMaterial(Material[] shared)
        {
            foreach (Material material in shared)
            {
                if (material == null)
                {
                    continue;
                }
                Shader shader = material.shader;
                if (shader == null)
                {
                    continue;
                }
                var shaderName = shader.name;
                // The built-in Standard shader is skipped before the name test.
                if (shaderName == "Standard")
                {
                    continue;
                }
                // Only shaders whose name contains "Brivovel" are treated as placeholders; every
                // other shader is left untouched.
                if (shaderName.Contains("Brivovel"))
                {
                    setProperValue(material, shaderName);
                }
            }
        }
        public Material setProperValue(Material material, string shaderName)
        {
            if (new ZNet().IsDedicated())
            {
                return material;
            }
            // The placeholder prefix maps onto the game's prefix, e.g. "Brivovel/Piece" becomes
            // "Custom/Piece".
            string valid_name = shaderName.Replace("Brivovel", "Custom");
            // A name that Shader.Find cannot resolve leaves the material on its old shader and
            // only logs a warning.
            valid_name = checkNaming(valid_name);
            Shader validShader = Shader.Find(valid_name);
            if (validShader == null)
            {
                Debug.LogWarning("Shader not found " + valid_name);
                return material;
            }
            material.shader = validShader;
            return material;
        }

        /// <summary>
        /// Maps particle shader names that do not use the Custom prefix; each later branch starts
        /// again from the input name. For example, "Custom/ Bumped" becomes "Lux Lit Particles/
        /// Bumped", and "Custom/Standard Unlit" becomes "Particles/Standard Unlit2". Names without
        /// these parts pass through unchanged.
        /// </summary>
        private string checkNaming(string name)
        {
            string valid_name = name;
            if (name.Contains("Bumped"))
            {
                valid_name = name.Replace("Custom", "Lux Lit Particles");
            }
            // Any name containing "Tess Bumped" also contains "Bumped", so this branch gives the
            // same result as the one above.
            if (name.Contains("Tess Bumped"))
            {
                valid_name = name.Replace("Custom", "Lux Lit Particles");
            }
            if (name.Contains("Standard Surface"))
            {
                valid_name = name.Replace("Custom", "Particles");
                // As for "Standard Unlit" below, both "Standard Surface" and "Standard Surface2"
                // become "Particles/Standard Surface2".
                valid_name = valid_name.Replace("Standard Surface", "Standard Surface2");
                valid_name = valid_name.Replace("Standard Surface22", "Standard Surface2");
            }
            if (name.Contains("Standard Unlit"))
            {
                valid_name = name.Replace("Custom", "Particles");
                valid_name = valid_name.Replace("Standard Unlit", "Standard Unlit2");
                valid_name = valid_name.Replace("Standard Unlit22", "Standard Unlit2");
            }
            return valid_name;
        }
    }
}
