namespace PRIDAZO.AlnoRo.DataBaseLibrary {
public partial class MLWDataBaseSet : System.Data.DataSet {
    public partial class EnvSettingDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public global::System.Data.DataColumn VerificationColumn
        {
            get
            {
                return this.columnVerification;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public global::System.Data.DataColumn PRIDAZOAppFlgColumn
        {
            get
            {
                return this.columnPRIDAZOAppFlg;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public global::System.Data.DataColumn EMailFlagColumn
        {
            get
            {
                return this.columnEMailFlag;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public global::System.Data.DataColumn EMailAddressColumn
        {
            get
            {
                return this.columnEMailAddress;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public global::System.Data.DataColumn EMailLogViewFlagColumn
        {
            get
            {
                return this.columnEMailLogViewFlag;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public global::System.Data.DataColumn EMailLogViewTimeColumn
        {
            get
            {
                return this.columnEMailLogViewTime;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public global::System.Data.DataColumn EMailRecieveFlagsColumn
        {
            get
            {
                return this.columnEMailRecieveFlags;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public global::System.Data.DataColumn RestartDelayTimeColumn
        {
            get
            {
                return this.columnRestartDelayTime;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public global::System.Data.DataColumn ArchiveModeColumn
        {
            get
            {
                return this.columnArchiveMode;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public global::System.Data.DataColumn FilterRegExpColumn
        {
            get
            {
                return this.columnFilterRegExp;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public global::System.Data.DataColumn DriveCheckFlgColumn
        {
            get
            {
                return this.columnDriveCheckFlg;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.ComponentModel.Browsable(false)]
        public int Count
        {
            get
            {
                return this.Rows.Count;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public EnvSettingRow this[int index]
        {
            get
            {
                return ((EnvSettingRow)(this.Rows[index]));
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public event EnvSettingRowChangeEventHandler EnvSettingRowChanging;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public event EnvSettingRowChangeEventHandler EnvSettingRowChanged;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public event EnvSettingRowChangeEventHandler EnvSettingRowDeleting;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public event EnvSettingRowChangeEventHandler EnvSettingRowDeleted;

        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public void AddEnvSettingRow(EnvSettingRow row) {
            this.Rows.Add(row);
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public EnvSettingRow AddEnvSettingRow(string SerialCode, int KeepGenerations, string BeforeExecPath, string AfterExecPath, string TempDir, sbyte Login, string LoginPassword, bool VersionCheck, string AccountUser, string AccountPassword, bool RestartWebDAV, string PRIDAZOSystemFlag, bool SubVersion, bool FilterExt, bool Presumption, bool MirrorDelete, long UsedSize, long CapacityMaxCA, string MasterNameCA, decimal UserNumberCA, string CommentCA, bool TrialCA, System.DateTime BeginningDateTimeCA, System.DateTime EndDateTimeCA, string Reservation01CA, string Reservation02CA, string Reservation03CA, decimal ReportLineMax, int ReportSaveDateMax, bool SavePassword, bool Verification, bool PRIDAZOAppFlg, bool EMailFlag, string EMailAddress, bool EMailLogViewFlag, int EMailLogViewTime, int EMailRecieveFlags, decimal RestartDelayTime, int ArchiveMode, bool FilterRegExp, bool DriveCheckFlg) {
            EnvSettingRow rowEnvSettingRow = ((EnvSettingRow)(this.NewRow()));
            object[] columnValuesArray = new object[] {
                    SerialCode,
                    KeepGenerations,
                    BeforeExecPath,
                    AfterExecPath,
                    TempDir,
                    Login,
                    LoginPassword,
                    VersionCheck,
                    AccountUser,
                    AccountPassword,
                    RestartWebDAV,
                    PRIDAZOSystemFlag,
                    SubVersion,
                    FilterExt,
                    Presumption,
                    MirrorDelete,
                    UsedSize,
                    CapacityMaxCA,
                    MasterNameCA,
                    UserNumberCA,
                    CommentCA,
                    TrialCA,
                    BeginningDateTimeCA,
                    EndDateTimeCA,
                    Reservation01CA,
                    Reservation02CA,
                    Reservation03CA,
                    ReportLineMax,
                    ReportSaveDateMax,
                    SavePassword,
                    Verification,
                    PRIDAZOAppFlg,
                    EMailFlag,
                    EMailAddress,
                    EMailLogViewFlag,
                    EMailLogViewTime,
                    EMailRecieveFlags,
                    RestartDelayTime,
                    ArchiveMode,
                    FilterRegExp,
                    DriveCheckFlg};
            rowEnvSettingRow.ItemArray = columnValuesArray;
            this.Rows.Add(rowEnvSettingRow);
            return rowEnvSettingRow;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public virtual global::System.Collections.IEnumerator GetEnumerator() {
            return this.Rows.GetEnumerator();
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override global::System.Data.DataTable Clone() {
            EnvSettingDataTable cln = ((EnvSettingDataTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected override global::System.Data.DataTable CreateInstance() {
            return new EnvSettingDataTable();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        internal void InitVars() {
            this.columnSerialCode = base.Columns["SerialCode"];
            this.columnKeepGenerations = base.Columns["KeepGenerations"];
            this.columnBeforeExecPath = base.Columns["BeforeExecPath"];
            this.columnAfterExecPath = base.Columns["AfterExecPath"];
            this.columnTempDir = base.Columns["TempDir"];
            this.columnLogin = base.Columns["Login"];
            this.columnLoginPassword = base.Columns["LoginPassword"];
            this.columnVersionCheck = base.Columns["VersionCheck"];
            this.columnAccountUser = base.Columns["AccountUser"];
            this.columnAccountPassword = base.Columns["AccountPassword"];
            this.columnRestartWebDAV = base.Columns["RestartWebDAV"];
            this.columnPRIDAZOSystemFlag = base.Columns["PRIDAZOSystemFlag"];
            this.columnSubVersion = base.Columns["SubVersion"];
            this.columnFilterExt = base.Columns["FilterExt"];
            this.columnPresumption = base.Columns["Presumption"];
            this.columnMirrorDelete = base.Columns["MirrorDelete"];
            this.columnUsedSize = base.Columns["UsedSize"];
            this.columnCapacityMaxCA = base.Columns["CapacityMaxCA"];
            this.columnMasterNameCA = base.Columns["MasterNameCA"];
            this.columnUserNumberCA = base.Columns["UserNumberCA"];
            this.columnCommentCA = base.Columns["CommentCA"];
            this.columnTrialCA = base.Columns["TrialCA"];
            this.columnBeginningDateTimeCA = base.Columns["BeginningDateTimeCA"];
            this.columnEndDateTimeCA = base.Columns["EndDateTimeCA"];
            this.columnReservation01CA = base.Columns["Reservation01CA"];
            this.columnReservation02CA = base.Columns["Reservation02CA"];
            this.columnReservation03CA = base.Columns["Reservation03CA"];
            this.columnReportLineMax = base.Columns["ReportLineMax"];
            this.columnReportSaveDateMax = base.Columns["ReportSaveDateMax"];
            this.columnSavePassword = base.Columns["SavePassword"];
            this.columnVerification = base.Columns["Verification"];
            this.columnPRIDAZOAppFlg = base.Columns["PRIDAZOAppFlg"];
            this.columnEMailFlag = base.Columns["EMailFlag"];
            this.columnEMailAddress = base.Columns["EMailAddress"];
            this.columnEMailLogViewFlag = base.Columns["EMailLogViewFlag"];
            this.columnEMailLogViewTime = base.Columns["EMailLogViewTime"];
            this.columnEMailRecieveFlags = base.Columns["EMailRecieveFlags"];
            this.columnRestartDelayTime = base.Columns["RestartDelayTime"];
            this.columnArchiveMode = base.Columns["ArchiveMode"];
            this.columnFilterRegExp = base.Columns["FilterRegExp"];
            this.columnDriveCheckFlg = base.Columns["DriveCheckFlg"];
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitClass() {
            this.columnSerialCode = new global::System.Data.DataColumn("SerialCode", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnSerialCode);
            this.columnKeepGenerations = new global::System.Data.DataColumn("KeepGenerations", typeof(int), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnKeepGenerations);
            this.columnBeforeExecPath = new global::System.Data.DataColumn("BeforeExecPath", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnBeforeExecPath);
            this.columnAfterExecPath = new global::System.Data.DataColumn("AfterExecPath", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnAfterExecPath);
            this.columnTempDir = new global::System.Data.DataColumn("TempDir", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnTempDir);
            this.columnLogin = new global::System.Data.DataColumn("Login", typeof(sbyte), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnLogin);
            this.columnLoginPassword = new global::System.Data.DataColumn("LoginPassword", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnLoginPassword);
            this.columnVersionCheck = new global::System.Data.DataColumn("VersionCheck", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnVersionCheck);
            this.columnAccountUser = new global::System.Data.DataColumn("AccountUser", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnAccountUser);
            this.columnAccountPassword = new global::System.Data.DataColumn("AccountPassword", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnAccountPassword);
            this.columnRestartWebDAV = new global::System.Data.DataColumn("RestartWebDAV", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnRestartWebDAV);
            this.columnPRIDAZOSystemFlag = new global::System.Data.DataColumn("PRIDAZOSystemFlag", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnPRIDAZOSystemFlag);
            this.columnSubVersion = new global::System.Data.DataColumn("SubVersion", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnSubVersion);
            this.columnFilterExt = new global::System.Data.DataColumn("FilterExt", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnFilterExt);
            this.columnPresumption = new global::System.Data.DataColumn("Presumption", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnPresumption);
            this.columnMirrorDelete = new global::System.Data.DataColumn("MirrorDelete", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnMirrorDelete);
            this.columnUsedSize = new global::System.Data.DataColumn("UsedSize", typeof(long), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnUsedSize);
            this.columnCapacityMaxCA = new global::System.Data.DataColumn("CapacityMaxCA", typeof(long), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnCapacityMaxCA);
            this.columnMasterNameCA = new global::System.Data.DataColumn("MasterNameCA", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnMasterNameCA);
            this.columnUserNumberCA = new global::System.Data.DataColumn("UserNumberCA", typeof(decimal), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnUserNumberCA);
            this.columnCommentCA = new global::System.Data.DataColumn("CommentCA", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnCommentCA);
            this.columnTrialCA = new global::System.Data.DataColumn("TrialCA", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnTrialCA);
            this.columnBeginningDateTimeCA = new global::System.Data.DataColumn("BeginningDateTimeCA", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnBeginningDateTimeCA);
            this.columnEndDateTimeCA = new global::System.Data.DataColumn("EndDateTimeCA", typeof(global::System.DateTime), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnEndDateTimeCA);
            this.columnReservation01CA = new global::System.Data.DataColumn("Reservation01CA", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnReservation01CA);
            this.columnReservation02CA = new global::System.Data.DataColumn("Reservation02CA", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnReservation02CA);
            this.columnReservation03CA = new global::System.Data.DataColumn("Reservation03CA", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnReservation03CA);
            this.columnReportLineMax = new global::System.Data.DataColumn("ReportLineMax", typeof(decimal), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnReportLineMax);
            this.columnReportSaveDateMax = new global::System.Data.DataColumn("ReportSaveDateMax", typeof(int), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnReportSaveDateMax);
            this.columnSavePassword = new global::System.Data.DataColumn("SavePassword", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnSavePassword);
            this.columnVerification = new global::System.Data.DataColumn("Verification", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnVerification);
            this.columnPRIDAZOAppFlg = new global::System.Data.DataColumn("PRIDAZOAppFlg", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnPRIDAZOAppFlg);
            this.columnEMailFlag = new global::System.Data.DataColumn("EMailFlag", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnEMailFlag);
            this.columnEMailAddress = new global::System.Data.DataColumn("EMailAddress", typeof(string), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnEMailAddress);
            this.columnEMailLogViewFlag = new global::System.Data.DataColumn("EMailLogViewFlag", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnEMailLogViewFlag);
            this.columnEMailLogViewTime = new global::System.Data.DataColumn("EMailLogViewTime", typeof(int), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnEMailLogViewTime);
            this.columnEMailRecieveFlags = new global::System.Data.DataColumn("EMailRecieveFlags", typeof(int), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnEMailRecieveFlags);
            this.columnRestartDelayTime = new global::System.Data.DataColumn("RestartDelayTime", typeof(decimal), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnRestartDelayTime);
            this.columnArchiveMode = new global::System.Data.DataColumn("ArchiveMode", typeof(int), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnArchiveMode);
            this.columnFilterRegExp = new global::System.Data.DataColumn("FilterRegExp", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnFilterRegExp);
            this.columnDriveCheckFlg = new global::System.Data.DataColumn("DriveCheckFlg", typeof(bool), null, global::System.Data.MappingType.Element);
            base.Columns.Add(this.columnDriveCheckFlg);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public EnvSettingRow NewEnvSettingRow() {
            return ((EnvSettingRow)(this.NewRow()));
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
            return new EnvSettingRow(builder);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected override global::System.Type GetRowType() {
            return typeof(EnvSettingRow);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowChanged(e);
            if ((this.EnvSettingRowChanged != null)) {
                this.EnvSettingRowChanged(this, new EnvSettingRowChangeEvent(((EnvSettingRow)(e.Row)), e.Action));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowChanging(e);
            if ((this.EnvSettingRowChanging != null)) {
                this.EnvSettingRowChanging(this, new EnvSettingRowChangeEvent(((EnvSettingRow)(e.Row)), e.Action));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowDeleted(e);
            if ((this.EnvSettingRowDeleted != null)) {
                this.EnvSettingRowDeleted(this, new EnvSettingRowChangeEvent(((EnvSettingRow)(e.Row)), e.Action));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
            base.OnRowDeleting(e);
            if ((this.EnvSettingRowDeleting != null)) {
                this.EnvSettingRowDeleting(this, new EnvSettingRowChangeEvent(((EnvSettingRow)(e.Row)), e.Action));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public void RemoveEnvSettingRow(EnvSettingRow row) {
            this.Rows.Remove(row);
        }
    }
}
}
