/*
 * Gives single-instance access to shader lookup, created on first use of Instance. Init does
 * nothing and FindShader goes straight to Shader.Find, so no method here fills the shader array or
 * the two name dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Cool
{
    public class ShaderManager
    {
        protected static ShaderManager __innerInst = null;
        protected Shader[] mShaders;
        //inner name to instance
        protected Dictionary<string, Shader> mDicShaders = new Dictionary<string, Shader>();
        //alias name for shader material to inner name
        protected Dictionary<string, string> mMapShaderAliasNames = new Dictionary<string, string>();

        public ShaderManager() { }

        public static ShaderManager Instance
        {
            get
            {
                if (null == __innerInst)
                {
                    __innerInst = new ShaderManager();
                }
                return __innerInst;
            }

        }
        public void Init()
        {
        }

        /// <summary>
        /// Shader.Find returns null when no shader of that name is included in the build.
        /// </summary>
        public Shader FindShader(string innerName)
        {
            return Shader.Find(innerName);
        }

        
    }

}
