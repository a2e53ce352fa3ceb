/*
 * A Windows Forms base form whose virtual hooks default to doing nothing, returning false or
 * returning 0, so a derived form overrides only the hooks it needs.
 */
namespace PRIDAZO.AlnoRo.Library
{
    using System.Windows.Forms;

    public class MLWSSSBaseFormClass : Form
    {
        /// <summary>
        /// The constructor sets this to false, and nothing in this class reads it.
        /// </summary>
        public bool UsePostMessage { get; set; }

        public MLWSSSBaseFormClass()
        {
            this.UsePostMessage = false;
        }

        public virtual void LoginEvent() { }

        public virtual void LogoffEvent() { }

        /// <summary>
        /// Returns false unless overridden, so callers see no serial code.
        /// </summary>
        public virtual bool IsExistSerialCode()
        {
            return false;
        }

        public virtual void AuthenticationEvent() { }

        public virtual void SetStatusMessageEvent(string Message) { }

        public virtual void HomeReloadEvent() { }

        public virtual void DataCenterReloadEvent() { }

        public virtual void InvalidLoginPasswordEvent() { }

        public virtual void InvalidSerialCodeEvent() { }

        public virtual void TrialStateEvent() { }

        public virtual void TrialStateEndEvent() { }

        /// <summary>
        /// These three default to false, so a form that does not override them reports no backup,
        /// restore or optimize as running.
        /// </summary>
        public virtual bool IsBackupExecute()
        {
            return false;
        }

        public virtual bool IsRestoreExecute()
        {
            return false;
        }

        public virtual bool IsOptimizeExecute()
        {
            return false;
        }

        public virtual void TopButtonEnableEvent() { }

        public virtual void TopButtonDisableEvent() { }

        /// <summary>
        /// Returns 0 here, and the setters ignore their argument, so reading after setting still
        /// gives 0 unless both are overridden.
        /// </summary>
        public virtual int GetDcSplitY()
        {
            return 0;
        }

        public virtual int GetDcSplitX()
        {
            return 0;
        }

        public virtual void SetDcSplitY(int Pos) { }

        public virtual void SetDcSplitX(int Pos) { }
    }
}
