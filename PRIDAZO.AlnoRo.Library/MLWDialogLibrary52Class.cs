/*
 * Reads and writes a login password kept in a configuration held by MLWFundamentalESClass. Each
 * public method builds its own helper objects, picks how to construct the configuration object
 * depending on whether DataBase\EnvSetting.xml exists under the install path, then either reads
 * Row.LoginPassword after GetParam or sets it before SetParam. Both return true on success and
 * false on failure. The failure text goes into the shared m_ErrorMessage property. No call order
 * is required between the two methods.
 */
using System.IO;

/* ******************************
' * 名称空间引用区
' * ******************************
*/
using PRIDAZO.AlnoRo.Library;
using System;

namespace PRIDAZO.AlnoRo.Library
{
    /// <summary>
    /// Holds no state besides the last error message, so calls share only that field.
    /// </summary>
    public class MLWDialogLibrary52Class
    {
        /*
         * ***************************
	     * 变量定义区
	     * ***************************
        */

        /*
        * ***************************
        * 处理函数定义区
        * ***************************
        */

        /*
         * ***************************
         * 属性功能定义区
         * ***************************
        */

        /// <summary>
        /// 错误信息属性 - R
        /// </summary>
        private string _m_sErrorMessage;
        /// <summary>
        /// Holds the message of the most recent failure; a successful call leaves it unchanged, so
        /// read it only after a method returned false.
        /// </summary>
        public string m_ErrorMessage { get { return _m_sErrorMessage; } }

        /*
         * ***************************
         * 过程处理区
         * ***************************
        */

        // 构造函数
        public MLWDialogLibrary52Class() { }

        // 析构函数
        ~MLWDialogLibrary52Class() { }

        /// <summary>
        /// 获取操作密码
        /// </summary>
        /// <param name="sLoginPassword"></param>
        /// <returns></returns>
        public bool GetLoginPassword(out string sLoginPassword)
        {
            // Stays false on every path except full success, including the early return and the
            // catch block.
            bool functionReturnValue = false;
            MLWBaseInfoClass oBaseInfo = null;
            MLWErrorDefineClass oErrInfo = null;
            MLWFundamentalESClass oMLWES = null;

            // Assigned before the try so the out parameter has a value on every exit, including
            // exceptions; callers get an empty string on failure.
            sLoginPassword = "";

            // If EnvSetting.xml exists under InstallPath, the configuration object is built from
            // that path; otherwise the boolean constructor is used.
            try
            {
                /* 初始化对象变量*/
                oBaseInfo = new MLWBaseInfoClass();
                oErrInfo = new MLWErrorDefineClass();

                /* 创建配置实例变量对象 */
                if (System.IO.File.Exists(Path.Combine(oBaseInfo.InstallPath, @"DataBase\EnvSetting.xml")) == true)
                {
                    /* 相对路径变量对象创建方式*/
                    oMLWES = new MLWFundamentalESClass(oBaseInfo.InstallPath);
                }
                else
                {
                    /* 固定路径/数据库方式变量对象创建方式 */
                    oMLWES = new MLWFundamentalESClass(true);
                }
                /* 获取配置 */
                if (oMLWES.GetParam() == false)
                {
                    // The helper's numeric error code is turned into text here; the return still
                    // runs the finally block.
                    _m_sErrorMessage = oErrInfo.GetErrorMessage(oMLWES.ErrorCode);
                    return functionReturnValue;
                }
                // Row is read only after GetParam returned true.
                sLoginPassword = oMLWES.Row.LoginPassword;

                functionReturnValue = true;
            }
            catch (System.Exception e)
            {
                // Any exception is swallowed here, its message is stored and the method falls
                // through to return false.
                _m_sErrorMessage = e.Message;
            }
            finally
            {
                /* 释放对象变量 */
                if (!((oBaseInfo == null)))
                {
                    // Setting these locals to null only drops the references; nothing is disposed.
                    oBaseInfo = null;
                }
                if (!((oErrInfo == null)))
                {
                    oErrInfo = null;
                }
                if (!((oMLWES == null)))
                {
                    oMLWES = null;
                }
            }
            return functionReturnValue;
        }

        /// <summary>
        /// 设置操作密码
        /// </summary>
        /// <param name="sLoginPassword"></param>
        /// <returns></returns>
        public bool SetLoginPassword(string sLoginPassword)
        {
            bool functionReturnValue = false;
            MLWBaseInfoClass oBaseInfo = null;
            MLWErrorDefineClass oErrInfo = null;
            MLWFundamentalESClass oMLWES = null;

            try
            {
                /* 初始化对象变量*/
                oBaseInfo = new MLWBaseInfoClass();
                oErrInfo = new MLWErrorDefineClass();

                /* 创建配置实例变量对象 */
                if (System.IO.File.Exists(Path.Combine(oBaseInfo.InstallPath, @"DataBase\EnvSetting.xml")) == true)
                {
                    /* 相对路径变量对象创建方式*/
                    oMLWES = new MLWFundamentalESClass(oBaseInfo.InstallPath);
                }
                else
                {
                    /* 固定路径/数据库方式变量对象创建方式 */
                    oMLWES = new MLWFundamentalESClass(true);
                }
                /* 设置配置 */
                oMLWES.Row.LoginPassword = sLoginPassword;
                // The new password is placed on Row before SetParam, so SetParam works with the
                // new value.
                if (oMLWES.SetParam() == false)
                {
                    // As in GetLoginPassword, the error code becomes the stored message and false
                    // is returned.
                    _m_sErrorMessage = oErrInfo.GetErrorMessage(oMLWES.ErrorCode);
                    return functionReturnValue;
                }

                functionReturnValue = true;
            }
            catch (System.Exception e)
            {
                // Exceptions from construction, Row access or SetParam all end here and yield
                // false.
                _m_sErrorMessage = e.Message;
            }
            finally
            {
                /* 释放对象变量 */
                if (!((oBaseInfo == null)))
                {
                    oBaseInfo = null;
                }
                if (!((oErrInfo == null)))
                {
                    oErrInfo = null;
                }
                if (!((oMLWES == null)))
                {
                    oMLWES = null;
                }
            }
            return functionReturnValue;
        }
    }
}
