using System.Collections.Concurrent;
using System.Windows.Input;

namespace Qualero.BridaRa.View.Commons
{
    /// <summary>
    /// 自定义的通用命令
    /// </summary>
    public class ManagedCommands
    {
        /// <summary>
        /// Holds every command created, so repeated property reads return the same instance.
        /// </summary>
        private static ConcurrentDictionary<string, RoutedUICommand> uiCommands = new ConcurrentDictionary<string, RoutedUICommand>();

        #region 已定义的命令

        //通用命令
        public static RoutedUICommand SearchInstrument { get { return GetCommand("SearchInstrument"); } }

        //用户管理
        public static RoutedUICommand UserLogin { get { return GetCommand("UserLogin"); } }

        public static RoutedUICommand UserManage { get { return GetCommand("UserManage"); } }

        public static RoutedUICommand UserLogout { get { return GetCommand("UserLogout"); } }
        #endregion

        #region 共用方法
        /// <summary>
        /// 返回指定名称的路由命令,不存在则创建
        /// </summary>
		private static RoutedUICommand GetCommand(string name)
        {
            RoutedUICommand command = null;
            //检查已存在的命令
            uiCommands.TryGetValue(name, out command);
            // The first lookup runs without the lock, which the concurrent dictionary allows; only a
            // miss takes the lock.
            if (command == null)
            {
                lock (uiCommands)
                {
                    // Read again under the lock, because another thread may have created the
                    // command after the unlocked check; without this, a second instance would be
                    // made for the name.
                    uiCommands.TryGetValue(name, out command);
                    if (command == null)
                    {
                        // Name and text are both the key, so each name maps to exactly one shared
                        // command instance.
                        command = new RoutedUICommand(name, name, typeof(ManagedCommands));
                        uiCommands.TryAdd(name, command);
                    }
                }
            }
            return command;
        }
        #endregion
    }
}
