/*
 * Builds one LuaSvr and runs its init on the first getInstance call, then returns that same
 * manager on every later call.
 */
using SLua;

namespace sluaAux
{
    /// <summary>
    /// 持有lua虚拟机，第一次取用时启动并注册所有导出类
    /// </summary>
    public class luaSvrManager
    {
        private static luaSvrManager _instance;

        public LuaSvr luaSvr;

        public static luaSvrManager getInstance()
        {
            if (_instance == null)
            {
                _instance = new luaSvrManager();
                _instance.luaSvr = new LuaSvr();
                _instance.luaSvr.init();
            }
            return _instance;
        }
    }
}
