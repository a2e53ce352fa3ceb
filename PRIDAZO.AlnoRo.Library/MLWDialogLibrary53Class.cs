/*
 * Wraps the filter-setting operations of MLWFundamentalFSClass behind methods that return a
 * success flag and keep an error text for the caller. Each public method builds fresh helper
 * objects and picks the MLWFundamentalFSClass constructor by whether DataBase\FilterSetting.xml
 * exists under the install path. It then makes one call on that helper and, on failure, turns the
 * helper's ErrorCode into text through MLWErrorDefineClass. Exceptions are caught and their
 * message stored instead of rethrown. The error message is the only state kept between calls, so
 * the methods can be called in any order.
 */
using PRIDAZO.AlnoRo.DataBaseLibrary;
using System;
using System.Collections;

namespace PRIDAZO.AlnoRo.Library
{
  public class MLWDialogLibrary53Class
  {
    /// <summary>
    /// Holds the text of the most recent failure from any method; a successful call leaves it
    /// unchanged, so read it only after a method returns false.
    /// </summary>
    private string m_sErrorMessage;

    public string ErrorMessage
    {
      get
      {
        return this.m_sErrorMessage;
      }
    }

    public MLWDialogLibrary53Class()
    {
      // Starts empty so ErrorMessage has a value before any failure.
      this.m_sErrorMessage = "";
    }

    ~MLWDialogLibrary53Class()
    {
    }

    /// <summary>
    /// Reads the filter parameters into an ArrayList and returns true on success, or false with
    /// ErrorMessage set. On failure dataArray holds whatever GetParams left in it, or null if the
    /// exception came before that call.
    /// </summary>
    public bool GetFilterSetting(out ArrayList dataArray)
    {
      bool flag = false;
      MLWBaseInfoClass mlwBaseInfoClass = null;
      MLWErrorDefineClass mlwErrorDefineClass = null;
      MLWFundamentalFSClass fundamentalFsClass = null;
      // An out parameter must be assigned before any path returns, including the exception path.
      dataArray = null;
      try
      {
        mlwBaseInfoClass = new MLWBaseInfoClass();
        mlwErrorDefineClass = new MLWErrorDefineClass();
        // When the settings file exists, the helper is built with the install path, otherwise with
        // no argument; for example, an InstallPath of C:\App checks
        // C:\App\DataBase\FilterSetting.xml.
        fundamentalFsClass = !System.IO.File.Exists(System.IO.Path.Combine(mlwBaseInfoClass.InstallPath, "DataBase\\FilterSetting.xml")) ? new MLWFundamentalFSClass() : new MLWFundamentalFSClass(mlwBaseInfoClass.InstallPath);
        if (!fundamentalFsClass.GetParams(ref dataArray))
        {
          // The helper reports failure only as an error code, which MLWErrorDefineClass maps to
          // the stored message.
          this.m_sErrorMessage = mlwErrorDefineClass.GetErrorMessage(fundamentalFsClass.ErrorCode);
          return flag;
        }
        flag = true;
      }
      catch (Exception ex)
      {
        // Any exception, including one from the file check or a constructor, becomes a false
        // result with its message stored.
        this.m_sErrorMessage = ex.Message;
      }
      finally
      {
        if (mlwBaseInfoClass != null)
          mlwBaseInfoClass = null;
        if (mlwErrorDefineClass != null)
          mlwErrorDefineClass = null;
        if (fundamentalFsClass != null)
          fundamentalFsClass = null;
      }
      return flag;
    }

    /// <summary>
    /// Writes an ArrayList of filter parameters through SetParams, with the same constructor choice
    /// and error mapping as the read overload.
    /// </summary>
    public bool SetFilterSetting(ArrayList dataArray)
    {
      bool flag = false;
      MLWBaseInfoClass mlwBaseInfoClass = null;
      MLWErrorDefineClass mlwErrorDefineClass = null;
      MLWFundamentalFSClass fundamentalFsClass = null;
      try
      {
        mlwBaseInfoClass = new MLWBaseInfoClass();
        mlwErrorDefineClass = new MLWErrorDefineClass();
        fundamentalFsClass = !System.IO.File.Exists(System.IO.Path.Combine(mlwBaseInfoClass.InstallPath, "DataBase\\FilterSetting.xml")) ? new MLWFundamentalFSClass() : new MLWFundamentalFSClass(mlwBaseInfoClass.InstallPath);
        if (!fundamentalFsClass.SetParams(dataArray))
        {
          this.m_sErrorMessage = mlwErrorDefineClass.GetErrorMessage(fundamentalFsClass.ErrorCode);
          return flag;
        }
        flag = true;
      }
      catch (Exception ex)
      {
        this.m_sErrorMessage = ex.Message;
      }
      finally
      {
        if (mlwBaseInfoClass != null)
          mlwBaseInfoClass = null;
        if (mlwErrorDefineClass != null)
          mlwErrorDefineClass = null;
        if (fundamentalFsClass != null)
          fundamentalFsClass = null;
      }
      return flag;
    }

    /// <summary>
    /// Returns the settings as an MLWDataBaseSet; unlike the ArrayList read, success is judged by a
    /// non-null result rather than a bool.
    /// </summary>
    public bool GetFilterSetting(out MLWDataBaseSet dataArray)
    {
      bool flag = false;
      MLWBaseInfoClass mlwBaseInfoClass = null;
      MLWErrorDefineClass mlwErrorDefineClass = null;
      MLWFundamentalFSClass fundamentalFsClass = null;
      dataArray = null;
      try
      {
        mlwBaseInfoClass = new MLWBaseInfoClass();
        mlwErrorDefineClass = new MLWErrorDefineClass();
        fundamentalFsClass = !System.IO.File.Exists(System.IO.Path.Combine(mlwBaseInfoClass.InstallPath, "DataBase\\FilterSetting.xml")) ? new MLWFundamentalFSClass() : new MLWFundamentalFSClass(mlwBaseInfoClass.InstallPath);
        dataArray = fundamentalFsClass.GetDataBaseSet();
        // A null set is the helper's failure signal, so its ErrorCode supplies the message.
        if (dataArray == null)
        {
          this.m_sErrorMessage = mlwErrorDefineClass.GetErrorMessage(fundamentalFsClass.ErrorCode);
          return flag;
        }
        flag = true;
      }
      catch (Exception ex)
      {
        this.m_sErrorMessage = ex.Message;
      }
      finally
      {
        if (mlwBaseInfoClass != null)
          mlwBaseInfoClass = null;
        if (mlwErrorDefineClass != null)
          mlwErrorDefineClass = null;
        if (fundamentalFsClass != null)
          fundamentalFsClass = null;
      }
      return flag;
    }

    /// <summary>
    /// Writes an MLWDataBaseSet through WriteDataBaseSet; true only when that call reports success.
    /// </summary>
    public bool SetFilterSetting(MLWDataBaseSet dataArray)
    {
      bool flag = false;
      MLWBaseInfoClass mlwBaseInfoClass = null;
      MLWErrorDefineClass mlwErrorDefineClass = null;
      MLWFundamentalFSClass fundamentalFsClass = null;
      try
      {
        mlwBaseInfoClass = new MLWBaseInfoClass();
        mlwErrorDefineClass = new MLWErrorDefineClass();
        fundamentalFsClass = !System.IO.File.Exists(System.IO.Path.Combine(mlwBaseInfoClass.InstallPath, "DataBase\\FilterSetting.xml")) ? new MLWFundamentalFSClass() : new MLWFundamentalFSClass(mlwBaseInfoClass.InstallPath);
        if (!fundamentalFsClass.WriteDataBaseSet(dataArray))
        {
          this.m_sErrorMessage = mlwErrorDefineClass.GetErrorMessage(fundamentalFsClass.ErrorCode);
          return flag;
        }
        flag = true;
      }
      catch (Exception ex)
      {
        this.m_sErrorMessage = ex.Message;
      }
      finally
      {
        if (mlwBaseInfoClass != null)
          mlwBaseInfoClass = null;
        if (mlwErrorDefineClass != null)
          mlwErrorDefineClass = null;
        if (fundamentalFsClass != null)
          fundamentalFsClass = null;
      }
      return flag;
    }

    /// <summary>
    /// Calls InitializeSetting on a newly built helper and returns false with ErrorMessage set when
    /// it reports failure or throws.
    /// </summary>
    public bool InitializeFilterSetting()
    {
      bool flag = false;
      MLWBaseInfoClass mlwBaseInfoClass = null;
      MLWErrorDefineClass mlwErrorDefineClass = null;
      MLWFundamentalFSClass fundamentalFsClass = null;
      try
      {
        mlwBaseInfoClass = new MLWBaseInfoClass();
        mlwErrorDefineClass = new MLWErrorDefineClass();
        fundamentalFsClass = !System.IO.File.Exists(System.IO.Path.Combine(mlwBaseInfoClass.InstallPath, "DataBase\\FilterSetting.xml")) ? new MLWFundamentalFSClass() : new MLWFundamentalFSClass(mlwBaseInfoClass.InstallPath);
        if (!fundamentalFsClass.InitializeSetting())
        {
          this.m_sErrorMessage = mlwErrorDefineClass.GetErrorMessage(fundamentalFsClass.ErrorCode);
          return flag;
        }
        flag = true;
      }
      catch (Exception ex)
      {
        this.m_sErrorMessage = ex.Message;
      }
      finally
      {
        if (mlwBaseInfoClass != null)
          mlwBaseInfoClass = null;
        if (mlwErrorDefineClass != null)
          mlwErrorDefineClass = null;
        if (fundamentalFsClass != null)
          fundamentalFsClass = null;
      }
      return flag;
    }

    /// <summary>
    /// Same pattern as InitializeFilterSetting, but calls InitializeRegularExpSetting.
    /// </summary>
    public bool InitializeRegularExpFilterSetting()
    {
      bool flag = false;
      MLWBaseInfoClass mlwBaseInfoClass = null;
      MLWErrorDefineClass mlwErrorDefineClass = null;
      MLWFundamentalFSClass fundamentalFsClass = null;
      try
      {
        mlwBaseInfoClass = new MLWBaseInfoClass();
        mlwErrorDefineClass = new MLWErrorDefineClass();
        fundamentalFsClass = !System.IO.File.Exists(System.IO.Path.Combine(mlwBaseInfoClass.InstallPath, "DataBase\\FilterSetting.xml")) ? new MLWFundamentalFSClass() : new MLWFundamentalFSClass(mlwBaseInfoClass.InstallPath);
        if (!fundamentalFsClass.InitializeRegularExpSetting())
        {
          this.m_sErrorMessage = mlwErrorDefineClass.GetErrorMessage(fundamentalFsClass.ErrorCode);
          return flag;
        }
        flag = true;
      }
      catch (Exception ex)
      {
        this.m_sErrorMessage = ex.Message;
      }
      finally
      {
        if (mlwBaseInfoClass != null)
          mlwBaseInfoClass = null;
        if (mlwErrorDefineClass != null)
          mlwErrorDefineClass = null;
        if (fundamentalFsClass != null)
          fundamentalFsClass = null;
      }
      return flag;
    }
  }
}
