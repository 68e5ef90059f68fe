// Stand-in for the Unity engine (UnityEngine.LayerMask): built-in layer names, other names get stable ids from 8 up.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public partial struct LayerMask
    {
        static readonly string[] s_Names = new string[32];
        static LayerMask()
        {
            s_Names[0] = "Default"; s_Names[1] = "TransparentFX"; s_Names[2] = "Ignore Raycast";
            s_Names[4] = "Water"; s_Names[5] = "UI";
        }

        int m_Mask;

        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };

        /// <summary>
        /// A name that is not defined is given the first free layer from 8 upward in this stub and
        /// is found again on later calls, unlike Unity, which returns -1 for it.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            lock (s_Names)
            {
                int free = -1;
                for (int i = 0; i < 32; i++)
                {
                    if (s_Names[i] == layerName) return i;
                    if (free < 0 && i >= 8 && s_Names[i] == null) free = i;
                }
                if (free < 0) return -1;
                s_Names[free] = layerName;
                return free;
            }
        }
    }
}
