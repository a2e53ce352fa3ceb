/*
 * Holds static settings shared by a remote task manager service: an end signal, a log task name, a
 * lock name, a log file and its entry limit. A second class carries the delegate, target object,
 * client info and error text to an asynchronous call's callback.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using System.Security.Permissions;
using System.Security;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Channels;
using System.Runtime.Serialization.Formatters;
using PRIDAZO.AlnoRo.LogManagerLightLibrary;

namespace PRIDAZO.SecureStorage.RemoteTaskManagerLibrary
{
    /// <summary>
    /// All fields are public and static, so every caller shares one set of values. EndEvent starts
    /// unsignaled, and each Set releases one waiter.
    /// </summary>
    public class MSSSTaskAccessManageClass
    {
        //正常，线程结束信号量
        public static System.Threading.AutoResetEvent EndEvent = new System.Threading.AutoResetEvent(false);

        //日志输出对象的LogTaskName
        public static string LogTaskName = "MSSSTaskManagerService";

        //方法访问的锁定对象名称
        public static string MethodBlockName = "_MSSS300_TaskAccessMethodBlock_Mtx_";

        //指定的日志输出文件
        public static string LogFileName = "MSSSTaskManagerLog.xml";

        //指定的日志输出文件最大记录条目数量
        public static int LogMaxCount = 1000;

        public MSSSTaskAccessManageClass()
        {
        }
    }

    //异步方法回调时传递的对象类
    public class MSSSRemoteTaskManagerCallBackData
    {
        //发起异步调用时使用的委托
        public UpdateClientInfoEventHandler RemoteAsyncDelegateUpdateClientInfo;

        //异步方法所在的完整上下文环境对象
        public MarshalByRefObject MbrBeingCalled;

        //要处理的1个对象
        public MSSSTaskManagerClientInfoSet ClientInfo;

        /// <summary>
        /// Starts empty rather than null, so reading it before any error is recorded gives no null.
        /// </summary>
        public string ErrorMessage = "";


        /// <summary>
        /// These three reference fields would already be null by default; ErrorMessage keeps its
        /// empty initializer.
        /// </summary>
        public MSSSRemoteTaskManagerCallBackData()
        {
            RemoteAsyncDelegateUpdateClientInfo = null;
            MbrBeingCalled = null;
            ClientInfo = null;
        }
    }
}
