using UnityEngine;
using SLua;

namespace UI.Controller
{
    public interface IController
    {
        /// <summary>
        /// 创建窗口
        /// </summary>
        /// <param name="iDepth">基础深度(应该在basedepth的基础上根据窗口情况再深一点),uiroot的深度
        /// UILevel.HIGHT- 20 ;UILevel.Normal 200 ;UILevel.BACKGROUND 1000; </param>
        /// <param name="byAction"> 用于播放界面创建时动画，true 由于uiroot cell 需要用到，所以uiroot时都应该false  </param>
        bool CreateWin(int iDepth, bool byAction);

        /// <summary>
        /// 销毁窗口
        /// </summary>
        bool DestroyWin(bool byAction);
    }

    [CustomLuaClass]
    public enum UILevel
    {
        BACKGROUND,
        NORMAL,
        HIGHT,
        TOP,
        TOP_HIGHT,
        TOP_TOP,
    }
}
