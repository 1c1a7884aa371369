using UnityEngine;
using System.Collections.Generic;

namespace Cool
{
    // 每个关卡拥有的预载入的东西
    public class BundleNode
    {
        /// <summary>
        /// bundle的名字
        /// </summary>
        public string bundleName;
        /// <summary>
        /// 资源的类型
        /// </summary>
        public string resType;

        /// <summary>
        /// resNames是bundle里面预加载的东西
        /// </summary>
        public List<string> resNames;// table里面预加载的资源；

        /// <summary>
        /// 是否是共享的资源
        /// </summary>
        public bool shareBundle;
    }
}
