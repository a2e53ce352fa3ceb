// Completes the typed DataSet MLWDataBaseSet (MLWDataBaseSet.Designer.cs holds part of
// EnvSettingDataTable): the data set, every settings table and its rows. One XML file per table is
// read and written by the MLWDataBaseClass subclasses; Namespace is empty so the files stay plain.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace PRIDAZO.AlnoRo.DataBaseLibrary {
[Serializable]
[DesignerCategory("code")]
public partial class MLWDataBaseSet : DataSet {
    /// <summary>
    /// Typed handles to the eight tables. InitClass sets them for a new set. InitVars reads them
    /// again from base.Tables by name after deserialization, cloning or a table removal. A field is
    /// null whenever no table of its name is in Tables, and the matching property then returns
    /// null.
    /// </summary>
    private EnvSettingDataTable tableEnvSetting;
    private NetworkSettingDataTable tableNetworkSetting;
    private FCSettingDataTable tableFCSetting;
    private MJSDBSettingDataTable tableMJSDBSetting;
    private FilterSettingDataTable tableFilterSetting;
    private DirectorySettingDataTable tableDirectorySetting;
    private ScheduleSettingDataTable tableScheduleSetting;
    private PRIDAZOInstalledDataTable tablePRIDAZOInstalled;

    /// <summary>
    /// Builds the full schema for a new, empty set. BeginInit and EndInit bracket the setup. The
    /// schema-change handler is attached only after InitClass has added the eight tables, so
    /// building the set never reaches SchemaChanged. A caller gets a set whose tables exist but
    /// hold no rows.
    /// </summary>
    public MLWDataBaseSet() {
        this.BeginInit();
        this.InitClass();
        // One handler serves both the table and relation collections. It acts only on removals, so
        // the typed table fields are read again and none keeps pointing at a table that has left
        // the set.
        CollectionChangeEventHandler schemaChangedHandler = new CollectionChangeEventHandler(this.SchemaChanged);
        base.Tables.CollectionChanged += schemaChangedHandler;
        base.Relations.CollectionChanged += schemaChangedHandler;
        this.EndInit();
    }

    /// <summary>
    /// Runtime serialization path. The false passed to the base constructor keeps it from building
    /// the schema itself, so the branches below decide how the schema is restored. Either way the
    /// typed fields are bound by InitVars before use, and the schema handler is attached last.
    /// </summary>
    protected MLWDataBaseSet(SerializationInfo info, StreamingContext context) : base(info, context, false) {
        CollectionChangeEventHandler schemaChangedHandler = new CollectionChangeEventHandler(this.SchemaChanged);
        // Binary-format data: only the set's table fields are read again. InitVars(false) skips
        // each table's own InitVars, so column fields stay as the tables set them. The schema
        // handler is attached and the rest of the constructor is skipped.
        if (this.IsBinarySerialized(info, context)) {
            this.InitVars(false);
            this.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
            return;
        }
        // Other formats carry the schema as XML Schema text under the key XmlSchema. It is applied
        // before GetSerializationData below, so that the rows have tables and columns to load
        // into.
        string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
        // With IncludeSchema, the schema text is parsed into a scratch DataSet, and each known
        // table name is re-created as its typed class, so the typed accessors work on the result.
        // In any other mode, the else branch reads the schema text straight into this set.
        if ((this.DetermineSchemaSerializationMode(info, context) == SchemaSerializationMode.IncludeSchema)) {
            DataSet ds = new DataSet();
            ds.ReadXmlSchema(new XmlTextReader(new StringReader(strSchema)));
            // A table is added only when the serialized schema has it. A table absent there stays
            // absent here, and its field is null after InitVars. The typed constructor taking a
            // DataTable copies table-level settings only, not columns.
            if ((ds.Tables["EnvSetting"] != null)) {
                base.Tables.Add(new EnvSettingDataTable(ds.Tables["EnvSetting"]));
            }
            if ((ds.Tables["NetworkSetting"] != null)) {
                base.Tables.Add(new NetworkSettingDataTable(ds.Tables["NetworkSetting"]));
            }
            if ((ds.Tables["FCSetting"] != null)) {
                base.Tables.Add(new FCSettingDataTable(ds.Tables["FCSetting"]));
            }
            if ((ds.Tables["MJSDBSetting"] != null)) {
                base.Tables.Add(new MJSDBSettingDataTable(ds.Tables["MJSDBSetting"]));
            }
            if ((ds.Tables["FilterSetting"] != null)) {
                base.Tables.Add(new FilterSettingDataTable(ds.Tables["FilterSetting"]));
            }
            if ((ds.Tables["DirectorySetting"] != null)) {
                base.Tables.Add(new DirectorySettingDataTable(ds.Tables["DirectorySetting"]));
            }
            if ((ds.Tables["ScheduleSetting"] != null)) {
                base.Tables.Add(new ScheduleSettingDataTable(ds.Tables["ScheduleSetting"]));
            }
            if ((ds.Tables["PRIDAZOInstalled"] != null)) {
                base.Tables.Add(new PRIDAZOInstalledDataTable(ds.Tables["PRIDAZOInstalled"]));
            }
            // Set-wide settings come from the parsed schema before the merge, so the name, prefix,
            // namespace, locale, case sensitivity and constraint enforcement match what was
            // serialized.
            this.DataSetName = ds.DataSetName;
            this.Prefix = ds.Prefix;
            this.Namespace = ds.Namespace;
            this.Locale = ds.Locale;
            this.CaseSensitive = ds.CaseSensitive;
            this.EnforceConstraints = ds.EnforceConstraints;
            // Merge with MissingSchemaAction.Add brings the columns and any other schema items
            // from the scratch tables into the typed tables of the same name. preserveChanges is
            // false.
            this.Merge(ds, false, MissingSchemaAction.Add);
            // InitVars must run after the merge: column fields are bound by name, and the columns
            // exist only now. The parameterless form passes true, so each table binds its own
            // columns as well.
            this.InitVars();
        }
        else {
            // Non-IncludeSchema modes: the schema text is applied directly to this set, and no
            // typed tables are created here.
            this.ReadXmlSchema(new XmlTextReader(new StringReader(strSchema)));
        }
        // Loads the serialized rows into the schema built above. The handler is attached only
        // after this, so removals during deserialization don't trigger SchemaChanged.
        this.GetSerializationData(info, context);
        base.Tables.CollectionChanged += schemaChangedHandler;
        this.Relations.CollectionChanged += schemaChangedHandler;
    }

    /// <summary>
    /// Typed access to EnvSetting. The getter returns the cached field, not a fresh lookup, so it
    /// is only as current as the last InitVars. Browsable(false) hides it from property grids.
    /// Content visibility tells the designer to serialize the table's contents rather than the
    /// reference.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public EnvSettingDataTable EnvSetting {
        get {
            return this.tableEnvSetting;
        }
    }

    /// <summary>
    /// NetworkSetting has the thirteen columns built in NetworkSettingDataTable.InitClass. The
    /// value is null if no table of that name is in the set, for example after
    /// Tables.Remove("NetworkSetting") has run SchemaChanged.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public NetworkSettingDataTable NetworkSetting {
        get {
            return this.tableNetworkSetting;
        }
    }

    /// <summary>
    /// FCSetting holds the five string columns built in FCSettingDataTable.InitClass. null here
    /// means no table named FCSetting is in Tables at the last InitVars.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public FCSettingDataTable FCSetting {
        get {
            return this.tableFCSetting;
        }
    }

    /// <summary>
    /// MJSDBSetting has a single bool column, AutoAdd. The table has no key, so rows are not merged
    /// or deduplicated.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public MJSDBSettingDataTable MJSDBSetting {
        get {
            return this.tableMJSDBSetting;
        }
    }

    /// <summary>
    /// FilterSetting rows carry an auto-incremented, unique, non-null ID. Rows added through
    /// AddFilterSettingRow are numbered by the table, not by the caller.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public FilterSettingDataTable FilterSetting {
        get {
            return this.tableFilterSetting;
        }
    }

    /// <summary>
    /// DirectorySetting keeps one string per row in BackupPath. The table has no key or unique
    /// constraint, so the same path can be stored more than once.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public DirectorySettingDataTable DirectorySetting {
        get {
            return this.tableDirectorySetting;
        }
    }

    /// <summary>
    /// ScheduleSetting rows are keyed by an auto-incremented ID and hold the DateTime, sbyte, int,
    /// decimal and string columns built in its InitClass.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ScheduleSettingDataTable ScheduleSetting {
        get {
            return this.tableScheduleSetting;
        }
    }

    /// <summary>
    /// PRIDAZOInstalled stores ApplicationName, InstallPath and Enabled per row, keyed by an
    /// auto-incremented unique ID.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public PRIDAZOInstalledDataTable PRIDAZOInstalled {
        get {
            return this.tablePRIDAZOInstalled;
        }
    }

    /// <summary>
    /// base.Clone copies the schema, not the rows, into a new instance of this type. InitVars then
    /// binds the clone's typed fields to the tables and columns the clone actually holds, so its
    /// properties return its own tables rather than ones it no longer contains.
    /// </summary>
    public override DataSet Clone() {
        MLWDataBaseSet cln = ((MLWDataBaseSet)(base.Clone()));
        cln.InitVars();
        return cln;
    }

    /// <summary>
    /// Shorthand for InitVars(true): reads the table fields again and has each found table bind its
    /// column fields too. Clone, the serialization constructor and SchemaChanged use this form.
    /// </summary>
    internal void InitVars() {
        this.InitVars(true);
    }

    /// <summary>
    /// Reads each typed table field from base.Tables by name. A missing name gives null. A table of
    /// that name that is not of the typed class makes the cast throw InvalidCastException. With
    /// initTable true, each table found also binds its columns. With false, as in the binary
    /// serialization branch, column fields are left as they are.
    /// </summary>
    internal void InitVars(bool initTable) {
        // The lookup uses the table name set in each typed table's constructor, here "EnvSetting".
        // The two strings must stay equal, or this field becomes null and EnvSetting returns null.
        this.tableEnvSetting = ((EnvSettingDataTable)(base.Tables["EnvSetting"]));
        // The null check matters. After a table removal this field is null, and calling InitVars
        // on it would throw NullReferenceException.
        if ((initTable == true)) {
            if ((this.tableEnvSetting != null)) {
                this.tableEnvSetting.InitVars();
            }
        }
        // Each table is looked up on its own. A missing NetworkSetting does not stop the fields
        // after it from being bound.
        this.tableNetworkSetting = ((NetworkSettingDataTable)(base.Tables["NetworkSetting"]));
        if ((initTable == true)) {
            if ((this.tableNetworkSetting != null)) {
                this.tableNetworkSetting.InitVars();
            }
        }
        this.tableFCSetting = ((FCSettingDataTable)(base.Tables["FCSetting"]));
        if ((initTable == true)) {
            if ((this.tableFCSetting != null)) {
                this.tableFCSetting.InitVars();
            }
        }
        this.tableMJSDBSetting = ((MJSDBSettingDataTable)(base.Tables["MJSDBSetting"]));
        if ((initTable == true)) {
            if ((this.tableMJSDBSetting != null)) {
                this.tableMJSDBSetting.InitVars();
            }
        }
        this.tableFilterSetting = ((FilterSettingDataTable)(base.Tables["FilterSetting"]));
        if ((initTable == true)) {
            if ((this.tableFilterSetting != null)) {
                this.tableFilterSetting.InitVars();
            }
        }
        this.tableDirectorySetting = ((DirectorySettingDataTable)(base.Tables["DirectorySetting"]));
        if ((initTable == true)) {
            if ((this.tableDirectorySetting != null)) {
                this.tableDirectorySetting.InitVars();
            }
        }
        this.tableScheduleSetting = ((ScheduleSettingDataTable)(base.Tables["ScheduleSetting"]));
        if ((initTable == true)) {
            if ((this.tableScheduleSetting != null)) {
                this.tableScheduleSetting.InitVars();
            }
        }
        // The last lookup follows the same pattern. The order of the eight steps does not change
        // the result, because each reads only its own name.
        this.tablePRIDAZOInstalled = ((PRIDAZOInstalledDataTable)(base.Tables["PRIDAZOInstalled"]));
        if ((initTable == true)) {
            if ((this.tablePRIDAZOInstalled != null)) {
                this.tablePRIDAZOInstalled.InitVars();
            }
        }
    }

    /// <summary>
    /// Defines the set-wide settings and creates the eight typed tables, each of which builds its
    /// own columns in its constructor. The order of the Tables.Add calls fixes the order of the
    /// tables in Tables.
    /// </summary>
    private void InitClass() {
        this.DataSetName = "MLWDataBaseSet";
        this.Prefix = "";
        this.Namespace = "";
        // With EnforceConstraints on, the unique ID columns of FilterSetting, ScheduleSetting and
        // PRIDAZOInstalled reject a row whose ID is already taken. Rows.Add then throws
        // ConstraintException.
        this.EnforceConstraints = true;
        // IncludeSchema makes runtime serialization carry the XML schema. The serialization
        // constructor's IncludeSchema branch rebuilds the typed tables from it.
        this.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
        // Each table is stored in its field before it is added, so the typed properties work as
        // soon as the constructor returns, with no InitVars call.
        this.tableEnvSetting = new EnvSettingDataTable();
        base.Tables.Add(this.tableEnvSetting);
        this.tableNetworkSetting = new NetworkSettingDataTable();
        base.Tables.Add(this.tableNetworkSetting);
        this.tableFCSetting = new FCSettingDataTable();
        base.Tables.Add(this.tableFCSetting);
        this.tableMJSDBSetting = new MJSDBSettingDataTable();
        base.Tables.Add(this.tableMJSDBSetting);
        this.tableFilterSetting = new FilterSettingDataTable();
        base.Tables.Add(this.tableFilterSetting);
        this.tableDirectorySetting = new DirectorySettingDataTable();
        base.Tables.Add(this.tableDirectorySetting);
        this.tableScheduleSetting = new ScheduleSettingDataTable();
        base.Tables.Add(this.tableScheduleSetting);
        this.tablePRIDAZOInstalled = new PRIDAZOInstalledDataTable();
        base.Tables.Add(this.tablePRIDAZOInstalled);
    }

    /// <summary>
    /// Only removals matter. Adding a table or relation leaves every existing field valid, but a
    /// removed table must stop being reachable through its typed property. Example:
    /// Tables.Remove("FCSetting") raises Remove, InitVars finds no FCSetting, and FCSetting then
    /// returns null while the other seven stay bound.
    /// </summary>
    private void SchemaChanged(object sender, CollectionChangeEventArgs e) {
        // A relation removal also lands here and reads all fields again. The result is the same
        // set of fields, since no table changed.
        if ((e.Action == CollectionChangeAction.Remove)) {
            this.InitVars();
        }
    }

    /// <summary>
    /// Typed event signatures, one per table. Each passes the typed row and its DataRowAction in
    /// the matching ...RowChangeEvent object. The table's OnRow... overrides raise these after the
    /// base DataTable events.
    /// </summary>
    public delegate void EnvSettingRowChangeEventHandler(object sender, EnvSettingRowChangeEvent e);

    /// <summary>
    /// Used by the four NetworkSetting events. A handler gets the NetworkSettingDataTable as
    /// sender.
    /// </summary>
    public delegate void NetworkSettingRowChangeEventHandler(object sender, NetworkSettingRowChangeEvent e);

    /// <summary>
    /// Used by the four FCSetting events. The sender is the FCSettingDataTable that raised them.
    /// </summary>
    public delegate void FCSettingRowChangeEventHandler(object sender, FCSettingRowChangeEvent e);

    public delegate void MJSDBSettingRowChangeEventHandler(object sender, MJSDBSettingRowChangeEvent e);

    public delegate void FilterSettingRowChangeEventHandler(object sender, FilterSettingRowChangeEvent e);

    /// <summary>
    /// Used by the four DirectorySetting events. The event data carries the DirectorySettingRow
    /// with its action.
    /// </summary>
    public delegate void DirectorySettingRowChangeEventHandler(object sender, DirectorySettingRowChangeEvent e);

    public delegate void ScheduleSettingRowChangeEventHandler(object sender, ScheduleSettingRowChangeEvent e);

    /// <summary>
    /// Last of the eight delegates. Each table class declares Changing, Changed, Deleting and
    /// Deleted events of its own delegate type.
    /// </summary>
    public delegate void PRIDAZOInstalledRowChangeEventHandler(object sender, PRIDAZOInstalledRowChangeEvent e);

    [Serializable]
    public partial class EnvSettingDataTable : DataTable, IEnumerable {

        /// <summary>
        /// Column fields bound when the table's columns are built and bound again by InitVars. The
        /// three columns added in the constructor have no field, and their accessors look them up
        /// by name each time.
        /// </summary>
        private DataColumn columnSerialCode;
        private DataColumn columnKeepGenerations;
        private DataColumn columnBeforeExecPath;
        private DataColumn columnAfterExecPath;
        private DataColumn columnTempDir;
        private DataColumn columnLogin;
        private DataColumn columnLoginPassword;
        private DataColumn columnVersionCheck;
        private DataColumn columnAccountUser;
        private DataColumn columnAccountPassword;
        private DataColumn columnRestartWebDAV;
        private DataColumn columnPRIDAZOSystemFlag;
        private DataColumn columnSubVersion;
        private DataColumn columnFilterExt;
        private DataColumn columnPresumption;
        private DataColumn columnMirrorDelete;
        private DataColumn columnUsedSize;
        private DataColumn columnCapacityMaxCA;
        private DataColumn columnMasterNameCA;
        private DataColumn columnUserNumberCA;
        private DataColumn columnCommentCA;
        private DataColumn columnTrialCA;
        private DataColumn columnBeginningDateTimeCA;
        private DataColumn columnEndDateTimeCA;
        private DataColumn columnReservation01CA;
        private DataColumn columnReservation02CA;
        private DataColumn columnReservation03CA;
        private DataColumn columnReportLineMax;
        private DataColumn columnReportSaveDateMax;
        private DataColumn columnSavePassword;
        private DataColumn columnVerification;
        private DataColumn columnPRIDAZOAppFlg;
        private DataColumn columnEMailFlag;
        private DataColumn columnEMailAddress;
        private DataColumn columnEMailLogViewFlag;
        private DataColumn columnEMailLogViewTime;
        private DataColumn columnEMailRecieveFlags;
        private DataColumn columnRestartDelayTime;
        private DataColumn columnArchiveMode;
        private DataColumn columnFilterRegExp;
        private DataColumn columnDriveCheckFlg;

        /// <summary>
        /// Creates the table with its columns. InitClass builds the columns held in fields, then
        /// three more are appended, so they take the last three positions in Columns. That is where
        /// AddEnvSettingRow puts their values.
        /// </summary>
        public EnvSettingDataTable() {
            this.TableName = "EnvSetting";
            this.BeginInit();
            this.InitClass();
            // Added directly, with types int, bool and bool. Their names here must match the names
            // used by the three ...Column accessors below; otherwise those accessors return null.
            base.Columns.Add(new DataColumn("EMailUnExecWarnTerm", typeof(int), null, MappingType.Element));
            base.Columns.Add(new DataColumn("SkipUnfinishFlag", typeof(bool), null, MappingType.Element));
            base.Columns.Add(new DataColumn("AutoShutdownFlag", typeof(bool), null, MappingType.Element));
            this.EndInit();
        }

        /// <summary>
        /// Called from the set's serialization constructor. Copies table-level settings from the
        /// schema-only table, and the columns arrive later through the merge. CaseSensitive, Locale
        /// and Namespace are set only when they differ from the source set, so otherwise the new
        /// table keeps inheriting them from the set that holds it.
        /// </summary>
        internal EnvSettingDataTable(DataTable table) {
            this.TableName = table.TableName;
            if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                this.CaseSensitive = table.CaseSensitive;
            }
            // Locales are compared by their ToString names, such as ja-JP against ja-JP, which
            // counts as equal. The table's own Locale is set only when the names differ.
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace)) {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }

        /// <summary>
        /// Serialization path for the table on its own. After the base has restored it, InitVars
        /// binds the column fields by name, because no other step in this constructor sets them.
        /// </summary>
        protected EnvSettingDataTable(SerializationInfo info, StreamingContext context) : base(info, context) {
            this.InitVars();
        }

        /// <summary>
        /// The column accessors return the cached fields. A field is null until InitClass or
        /// InitVars has run, and stays null when no column of that name exists.
        /// </summary>
        public DataColumn SerialCodeColumn {
            get {
                return this.columnSerialCode;
            }
        }

        public DataColumn KeepGenerationsColumn {
            get {
                return this.columnKeepGenerations;
            }
        }

        public DataColumn BeforeExecPathColumn {
            get {
                return this.columnBeforeExecPath;
            }
        }

        public DataColumn AfterExecPathColumn {
            get {
                return this.columnAfterExecPath;
            }
        }

        public DataColumn TempDirColumn {
            get {
                return this.columnTempDir;
            }
        }

        public DataColumn LoginColumn {
            get {
                return this.columnLogin;
            }
        }

        public DataColumn LoginPasswordColumn {
            get {
                return this.columnLoginPassword;
            }
        }

        public DataColumn VersionCheckColumn {
            get {
                return this.columnVersionCheck;
            }
        }

        public DataColumn AccountUserColumn {
            get {
                return this.columnAccountUser;
            }
        }

        public DataColumn AccountPasswordColumn {
            get {
                return this.columnAccountPassword;
            }
        }

        public DataColumn RestartWebDAVColumn {
            get {
                return this.columnRestartWebDAV;
            }
        }

        public DataColumn PRIDAZOSystemFlagColumn {
            get {
                return this.columnPRIDAZOSystemFlag;
            }
        }

        public DataColumn SubVersionColumn {
            get {
                return this.columnSubVersion;
            }
        }

        public DataColumn FilterExtColumn {
            get {
                return this.columnFilterExt;
            }
        }

        public DataColumn PresumptionColumn {
            get {
                return this.columnPresumption;
            }
        }

        public DataColumn MirrorDeleteColumn {
            get {
                return this.columnMirrorDelete;
            }
        }

        public DataColumn UsedSizeColumn {
            get {
                return this.columnUsedSize;
            }
        }

        public DataColumn CapacityMaxCAColumn {
            get {
                return this.columnCapacityMaxCA;
            }
        }

        public DataColumn MasterNameCAColumn {
            get {
                return this.columnMasterNameCA;
            }
        }

        public DataColumn UserNumberCAColumn {
            get {
                return this.columnUserNumberCA;
            }
        }

        public DataColumn CommentCAColumn {
            get {
                return this.columnCommentCA;
            }
        }

        public DataColumn TrialCAColumn {
            get {
                return this.columnTrialCA;
            }
        }

        public DataColumn BeginningDateTimeCAColumn {
            get {
                return this.columnBeginningDateTimeCA;
            }
        }

        public DataColumn EndDateTimeCAColumn {
            get {
                return this.columnEndDateTimeCA;
            }
        }

        public DataColumn Reservation01CAColumn {
            get {
                return this.columnReservation01CA;
            }
        }

        public DataColumn Reservation02CAColumn {
            get {
                return this.columnReservation02CA;
            }
        }

        public DataColumn Reservation03CAColumn {
            get {
                return this.columnReservation03CA;
            }
        }

        public DataColumn ReportLineMaxColumn {
            get {
                return this.columnReportLineMax;
            }
        }

        public DataColumn ReportSaveDateMaxColumn {
            get {
                return this.columnReportSaveDateMax;
            }
        }

        public DataColumn SavePasswordColumn {
            get {
                return this.columnSavePassword;
            }
        }

        /// <summary>
        /// Looked up by name on each call rather than cached, so it finds the column even after
        /// columns are rebuilt by a merge or clone. It returns null if no column named
        /// EMailUnExecWarnTerm exists, and the matching row property then fails.
        /// </summary>
        public DataColumn EMailUnExecWarnTermColumn {
            get {
                return base.Columns["EMailUnExecWarnTerm"];
            }
        }

        /// <summary>
        /// Same by-name lookup as EMailUnExecWarnTermColumn, for the bool column appended in the
        /// constructor.
        /// </summary>
        public DataColumn SkipUnfinishFlagColumn {
            get {
                return base.Columns["SkipUnfinishFlag"];
            }
        }

        /// <summary>
        /// By-name lookup for the last column. It is the final entry in AddEnvSettingRow's value
        /// array.
        /// </summary>
        public DataColumn AutoShutdownFlagColumn {
            get {
                return base.Columns["AutoShutdownFlag"];
            }
        }

        /// <summary>
        /// Builds a row from 44 values in column order. NewRow gives an EnvSettingRow with default
        /// values, ItemArray overwrites the columns by position, and Rows.Add attaches the row. The
        /// parameter order must match the order of Columns exactly, since nothing here maps values
        /// by name.
        /// </summary>
        public EnvSettingRow AddEnvSettingRow(string SerialCode, int KeepGenerations, string BeforeExecPath, string AfterExecPath, string TempDir, sbyte Login, string LoginPassword, bool VersionCheck, string AccountUser, string AccountPassword, bool RestartWebDAV, string PRIDAZOSystemFlag, bool SubVersion, bool FilterExt, bool Presumption, bool MirrorDelete, long UsedSize, long CapacityMaxCA, string MasterNameCA, decimal UserNumberCA, string CommentCA, bool TrialCA, DateTime BeginningDateTimeCA, DateTime EndDateTimeCA, string Reservation01CA, string Reservation02CA, string Reservation03CA, decimal ReportLineMax, int ReportSaveDateMax, bool SavePassword, bool Verification, bool PRIDAZOAppFlg, bool EMailFlag, string EMailAddress, bool EMailLogViewFlag, int EMailLogViewTime, int EMailRecieveFlags, decimal RestartDelayTime, int ArchiveMode, bool FilterRegExp, bool DriveCheckFlg, int EMailUnExecWarnTerm, bool SkipUnfinishFlag, bool AutoShutdownFlag) {
            EnvSettingRow rowEnvSettingRow = ((EnvSettingRow)(this.NewRow()));
            // One entry per column, 44 in all. ItemArray throws ArgumentException if given more
            // values than the table has columns. A value that can't be stored in its column's type
            // also fails the assignment.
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
                    DriveCheckFlg,
                    EMailUnExecWarnTerm,
                    SkipUnfinishFlag,
                    AutoShutdownFlag};
            // ItemArray skips null entries. A null string argument, such as a null LoginPassword,
            // therefore leaves that column DBNull, and reading LoginPassword later throws
            // StrongTypingException.
            rowEnvSettingRow.ItemArray = columnValuesArray;
            // Rows.Add checks the table's constraints and raises the base RowChanging and
            // RowChanged events with DataRowAction.Add. A row from this method is attached once
            // and can't be added a second time.
            this.Rows.Add(rowEnvSettingRow);
            return rowEnvSettingRow;
        }
    }

    [Serializable]
    public partial class NetworkSettingDataTable : DataTable, IEnumerable {

        /// <summary>
        /// Column fields for the 13 NetworkSetting columns, in the order InitClass adds them and
        /// AddNetworkSettingRow fills them.
        /// </summary>
        private DataColumn columnSSL;
        private DataColumn columnHost;
        private DataColumn columnPort;
        private DataColumn columnProxy;
        private DataColumn columnTimeOut;
        private DataColumn columnRetry;
        private DataColumn columnInterval;
        private DataColumn columnSplit;
        private DataColumn columnEncryption;
        private DataColumn columnCommit;
        private DataColumn columnGUIRetry;
        private DataColumn columnProxyUserName;
        private DataColumn columnProxyPassword;

        /// <summary>
        /// New table: BeginInit and EndInit wrap InitClass, which creates every column and binds
        /// its field in the same pass, so no InitVars call is needed here.
        /// </summary>
        public NetworkSettingDataTable() {
            this.TableName = "NetworkSetting";
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        /// <summary>
        /// Takes table-level settings from a schema-only table during set deserialization. The
        /// columns come from the merge that follows, and InitVars binds them afterwards.
        /// </summary>
        internal NetworkSettingDataTable(DataTable table) {
            this.TableName = table.TableName;
            if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                this.CaseSensitive = table.CaseSensitive;
            }
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace)) {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }

        /// <summary>
        /// Standalone deserialization. The base restores the columns and InitVars binds them;
        /// without that step every column accessor would return null.
        /// </summary>
        protected NetworkSettingDataTable(SerializationInfo info, StreamingContext context) : base(info, context) {
            this.InitVars();
        }

        /// <summary>
        /// Returns the cached SSL column. SSL and Proxy are sbyte columns, so values are held as
        /// signed bytes, not bool.
        /// </summary>
        public DataColumn SSLColumn {
            get {
                return this.columnSSL;
            }
        }

        public DataColumn HostColumn {
            get {
                return this.columnHost;
            }
        }

        public DataColumn PortColumn {
            get {
                return this.columnPort;
            }
        }

        public DataColumn ProxyColumn {
            get {
                return this.columnProxy;
            }
        }

        public DataColumn TimeOutColumn {
            get {
                return this.columnTimeOut;
            }
        }

        public DataColumn RetryColumn {
            get {
                return this.columnRetry;
            }
        }

        public DataColumn IntervalColumn {
            get {
                return this.columnInterval;
            }
        }

        public DataColumn SplitColumn {
            get {
                return this.columnSplit;
            }
        }

        public DataColumn EncryptionColumn {
            get {
                return this.columnEncryption;
            }
        }

        public DataColumn CommitColumn {
            get {
                return this.columnCommit;
            }
        }

        public DataColumn GUIRetryColumn {
            get {
                return this.columnGUIRetry;
            }
        }

        public DataColumn ProxyUserNameColumn {
            get {
                return this.columnProxyUserName;
            }
        }

        public DataColumn ProxyPasswordColumn {
            get {
                return this.columnProxyPassword;
            }
        }

        /// <summary>
        /// Creates and adds one row from 13 values in column order. Example:
        /// AddNetworkSettingRow(1, host, 443, 0, 30, 3, 5, 0, true, 0, 3, null, null) stores SSL 1
        /// and Port 443. The int arguments convert implicitly to the decimal parameters. Because
        /// ItemArray skips nulls, the two null strings leave ProxyUserName and ProxyPassword
        /// DBNull.
        /// </summary>
        public NetworkSettingRow AddNetworkSettingRow(sbyte SSL, string Host, decimal Port, sbyte Proxy, decimal TimeOut, int Retry, decimal Interval, decimal Split, bool Encryption, decimal Commit, int GUIRetry, string ProxyUserName, string ProxyPassword) {
            NetworkSettingRow rowNetworkSettingRow = ((NetworkSettingRow)(this.NewRow()));
            object[] columnValuesArray = new object[] {
                    SSL,
                    Host,
                    Port,
                    Proxy,
                    TimeOut,
                    Retry,
                    Interval,
                    Split,
                    Encryption,
                    Commit,
                    GUIRetry,
                    ProxyUserName,
                    ProxyPassword};
            // Positions in this array map to columns by index. Swapping two parameters of the same
            // type would store each value in the other's column, and no error would be raised.
            rowNetworkSettingRow.ItemArray = columnValuesArray;
            this.Rows.Add(rowNetworkSettingRow);
            return rowNetworkSettingRow;
        }

        /// <summary>
        /// Counts every row in Rows, including rows marked Deleted that have not been accepted yet.
        /// </summary>
        [Browsable(false)]
        public int Count {
            get {
                return this.Rows.Count;
            }
        }

        /// <summary>
        /// Casts the row at the given index. An index outside 0..Count-1 throws from the row
        /// collection. A row marked Deleted is returned, but reading its current values throws
        /// DeletedRowInaccessibleException.
        /// </summary>
        public NetworkSettingRow this[int index] {
            get {
                return ((NetworkSettingRow)(this.Rows[index]));
            }
        }

        /// <summary>
        /// Typed counterparts of RowChanging, RowChanged, RowDeleting and RowDeleted. The OnRow...
        /// overrides below raise them right after the base events.
        /// </summary>
        public event NetworkSettingRowChangeEventHandler NetworkSettingRowChanging;

        public event NetworkSettingRowChangeEventHandler NetworkSettingRowChanged;

        public event NetworkSettingRowChangeEventHandler NetworkSettingRowDeleting;

        public event NetworkSettingRowChangeEventHandler NetworkSettingRowDeleted;

        /// <summary>
        /// Adds a row made by NewNetworkSettingRow. A row from another table, or one already in
        /// this table, makes Rows.Add throw ArgumentException.
        /// </summary>
        public void AddNetworkSettingRow(NetworkSettingRow row) {
            this.Rows.Add(row);
        }

        /// <summary>
        /// Enumerates Rows as plain objects, so foreach needs a NetworkSettingRow loop variable to
        /// get typed access. Rows marked Deleted are included.
        /// </summary>
        public virtual IEnumerator GetEnumerator() {
            return this.Rows.GetEnumerator();
        }

        /// <summary>
        /// base.Clone copies the columns but no rows. InitVars then binds the copy's column fields
        /// by name to the columns the copy actually holds.
        /// </summary>
        public override DataTable Clone() {
            NetworkSettingDataTable cln = ((NetworkSettingDataTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        /// <summary>
        /// Lets DataTable create copies of the typed class, as in Clone and Copy, instead of a
        /// plain DataTable, so the casts to NetworkSettingRow keep working on the copy.
        /// </summary>
        protected override DataTable CreateInstance() {
            return new NetworkSettingDataTable();
        }

        /// <summary>
        /// Binds each column field by name. A name that is not present gives null, and the typed
        /// row property for it then fails. Runs after cloning and deserialization, and whenever the
        /// set binds its tables with initTable true.
        /// </summary>
        internal void InitVars() {
            this.columnSSL = base.Columns["SSL"];
            this.columnHost = base.Columns["Host"];
            this.columnPort = base.Columns["Port"];
            this.columnProxy = base.Columns["Proxy"];
            this.columnTimeOut = base.Columns["TimeOut"];
            this.columnRetry = base.Columns["Retry"];
            this.columnInterval = base.Columns["Interval"];
            this.columnSplit = base.Columns["Split"];
            this.columnEncryption = base.Columns["Encryption"];
            this.columnCommit = base.Columns["Commit"];
            this.columnGUIRetry = base.Columns["GUIRetry"];
            this.columnProxyUserName = base.Columns["ProxyUserName"];
            this.columnProxyPassword = base.Columns["ProxyPassword"];
        }

        /// <summary>
        /// Creates the columns in the fixed order that AddNetworkSettingRow relies on.
        /// MappingType.Element writes each column to XML as a child element named after the column,
        /// so a rename here changes the element name, and values stored under the old name are not
        /// loaded back.
        /// </summary>
        private void InitClass() {
            // sbyte column: only values from -128 to 127 can be stored.
            this.columnSSL = new DataColumn("SSL", typeof(sbyte), null, MappingType.Element);
            base.Columns.Add(this.columnSSL);
            this.columnHost = new DataColumn("Host", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnHost);
            this.columnPort = new DataColumn("Port", typeof(decimal), null, MappingType.Element);
            base.Columns.Add(this.columnPort);
            this.columnProxy = new DataColumn("Proxy", typeof(sbyte), null, MappingType.Element);
            base.Columns.Add(this.columnProxy);
            this.columnTimeOut = new DataColumn("TimeOut", typeof(decimal), null, MappingType.Element);
            base.Columns.Add(this.columnTimeOut);
            this.columnRetry = new DataColumn("Retry", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnRetry);
            this.columnInterval = new DataColumn("Interval", typeof(decimal), null, MappingType.Element);
            base.Columns.Add(this.columnInterval);
            this.columnSplit = new DataColumn("Split", typeof(decimal), null, MappingType.Element);
            base.Columns.Add(this.columnSplit);
            this.columnEncryption = new DataColumn("Encryption", typeof(bool), null, MappingType.Element);
            base.Columns.Add(this.columnEncryption);
            this.columnCommit = new DataColumn("Commit", typeof(decimal), null, MappingType.Element);
            base.Columns.Add(this.columnCommit);
            this.columnGUIRetry = new DataColumn("GUIRetry", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnGUIRetry);
            this.columnProxyUserName = new DataColumn("ProxyUserName", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnProxyUserName);
            this.columnProxyPassword = new DataColumn("ProxyPassword", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnProxyPassword);
        }

        /// <summary>
        /// Creates a detached typed row whose columns start as DBNull, because no default values
        /// are set. The row joins the table only through AddNetworkSettingRow(row).
        /// </summary>
        public NetworkSettingRow NewNetworkSettingRow() {
            return ((NetworkSettingRow)(this.NewRow()));
        }

        /// <summary>
        /// NewRow calls this, so rows of this table are NetworkSettingRow instances. The casts in
        /// the indexer and in the event overrides depend on it.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
            return new NetworkSettingRow(builder);
        }

        /// <summary>
        /// Tells DataTable which row type to use when it builds arrays of rows, such as the results
        /// of Select.
        /// </summary>
        protected override Type GetRowType() {
            return typeof(NetworkSettingRow);
        }

        /// <summary>
        /// The base RowChanged event is raised first, then NetworkSettingRowChanged with the same
        /// row and action, so plain DataTable handlers run before typed ones for this event.
        /// </summary>
        protected override void OnRowChanged(DataRowChangeEventArgs e) {
            base.OnRowChanged(e);
            if ((this.NetworkSettingRowChanged != null)) {
                this.NetworkSettingRowChanged(this, new NetworkSettingRowChangeEvent(((NetworkSettingRow)(e.Row)), e.Action));
            }
        }

        /// <summary>
        /// Same order for the Changing event: base handlers first, then typed ones, with the row
        /// cast from e.Row.
        /// </summary>
        protected override void OnRowChanging(DataRowChangeEventArgs e) {
            base.OnRowChanging(e);
            if ((this.NetworkSettingRowChanging != null)) {
                this.NetworkSettingRowChanging(this, new NetworkSettingRowChangeEvent(((NetworkSettingRow)(e.Row)), e.Action));
            }
        }

        /// <summary>
        /// Raised once the row is marked Deleted. Handlers get the action, but reading the row's
        /// current values throws.
        /// </summary>
        protected override void OnRowDeleted(DataRowChangeEventArgs e) {
            base.OnRowDeleted(e);
            if ((this.NetworkSettingRowDeleted != null)) {
                this.NetworkSettingRowDeleted(this, new NetworkSettingRowChangeEvent(((NetworkSettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleting(DataRowChangeEventArgs e) {
            base.OnRowDeleting(e);
            if ((this.NetworkSettingRowDeleting != null)) {
                this.NetworkSettingRowDeleting(this, new NetworkSettingRowChangeEvent(((NetworkSettingRow)(e.Row)), e.Action));
            }
        }

        /// <summary>
        /// Rows.Remove takes the row out at once (delete plus accept), so it leaves Count
        /// immediately and can't be restored with RejectChanges.
        /// </summary>
        public void RemoveNetworkSettingRow(NetworkSettingRow row) {
            this.Rows.Remove(row);
        }
    }

    [Serializable]
    public partial class FCSettingDataTable : DataTable, IEnumerable {

        /// <summary>
        /// Five nullable string columns. AddFCSettingRow fills them in this order.
        /// </summary>
        private DataColumn columnDomainFC;
        private DataColumn columnCollectionFC;
        private DataColumn columnDavIdFC;
        private DataColumn columnDavPwdFC;
        private DataColumn columnReportURLFC;

        /// <summary>
        /// New table: InitClass builds the five columns inside BeginInit and EndInit and binds
        /// their fields as it goes.
        /// </summary>
        public FCSettingDataTable() {
            this.TableName = "FCSetting";
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        /// <summary>
        /// Copies only table-level settings from a schema table. CaseSensitive, Locale and
        /// Namespace are set only when they differ from the source set, so otherwise they keep
        /// following the set that holds the table.
        /// </summary>
        internal FCSettingDataTable(DataTable table) {
            this.TableName = table.TableName;
            if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                this.CaseSensitive = table.CaseSensitive;
            }
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace)) {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }

        /// <summary>
        /// Binds the column fields after the base has restored the table from serialized data.
        /// </summary>
        protected FCSettingDataTable(SerializationInfo info, StreamingContext context) : base(info, context) {
            this.InitVars();
        }

        public DataColumn DomainFCColumn {
            get {
                return this.columnDomainFC;
            }
        }

        public DataColumn CollectionFCColumn {
            get {
                return this.columnCollectionFC;
            }
        }

        public DataColumn DavIdFCColumn {
            get {
                return this.columnDavIdFC;
            }
        }

        public DataColumn DavPwdFCColumn {
            get {
                return this.columnDavPwdFC;
            }
        }

        public DataColumn ReportURLFCColumn {
            get {
                return this.columnReportURLFC;
            }
        }

        /// <summary>
        /// Adds a row from five strings in column order. A null argument leaves its column DBNull,
        /// and reading that property later throws StrongTypingException instead of returning null.
        /// </summary>
        public FCSettingRow AddFCSettingRow(string DomainFC, string CollectionFC, string DavIdFC, string DavPwdFC, string ReportURLFC) {
            FCSettingRow rowFCSettingRow = ((FCSettingRow)(this.NewRow()));
            object[] columnValuesArray = new object[] {
                    DomainFC,
                    CollectionFC,
                    DavIdFC,
                    DavPwdFC,
                    ReportURLFC};
            rowFCSettingRow.ItemArray = columnValuesArray;
            this.Rows.Add(rowFCSettingRow);
            return rowFCSettingRow;
        }

        /// <summary>
        /// Includes rows marked Deleted that have not been accepted yet, as in the other tables.
        /// </summary>
        [Browsable(false)]
        public int Count {
            get {
                return this.Rows.Count;
            }
        }

        /// <summary>
        /// Casts the indexed row to FCSettingRow. An index outside 0..Count-1 throws from the row
        /// collection.
        /// </summary>
        public FCSettingRow this[int index] {
            get {
                return ((FCSettingRow)(this.Rows[index]));
            }
        }

        /// <summary>
        /// Raised by the OnRow... overrides below, after the matching base DataTable event.
        /// </summary>
        public event FCSettingRowChangeEventHandler FCSettingRowChanging;

        public event FCSettingRowChangeEventHandler FCSettingRowChanged;

        public event FCSettingRowChangeEventHandler FCSettingRowDeleting;

        public event FCSettingRowChangeEventHandler FCSettingRowDeleted;

        /// <summary>
        /// The row must come from NewFCSettingRow on this table. A row that already belongs to a
        /// table makes Rows.Add throw ArgumentException.
        /// </summary>
        public void AddFCSettingRow(FCSettingRow row) {
            this.Rows.Add(row);
        }

        public virtual IEnumerator GetEnumerator() {
            return this.Rows.GetEnumerator();
        }

        /// <summary>
        /// InitVars binds the clone's own column fields, so its accessors refer to its columns and
        /// not to this table's.
        /// </summary>
        public override DataTable Clone() {
            FCSettingDataTable cln = ((FCSettingDataTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        protected override DataTable CreateInstance() {
            return new FCSettingDataTable();
        }

        /// <summary>
        /// Binds the five column fields by name. Any name not present leaves its field null.
        /// </summary>
        internal void InitVars() {
            this.columnDomainFC = base.Columns["DomainFC"];
            this.columnCollectionFC = base.Columns["CollectionFC"];
            this.columnDavIdFC = base.Columns["DavIdFC"];
            this.columnDavPwdFC = base.Columns["DavPwdFC"];
            this.columnReportURLFC = base.Columns["ReportURLFC"];
        }

        /// <summary>
        /// All five columns are string-typed elements. None is a key, so duplicate rows are
        /// allowed.
        /// </summary>
        private void InitClass() {
            this.columnDomainFC = new DataColumn("DomainFC", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnDomainFC);
            this.columnCollectionFC = new DataColumn("CollectionFC", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnCollectionFC);
            this.columnDavIdFC = new DataColumn("DavIdFC", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnDavIdFC);
            this.columnDavPwdFC = new DataColumn("DavPwdFC", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnDavPwdFC);
            this.columnReportURLFC = new DataColumn("ReportURLFC", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnReportURLFC);
        }

        public FCSettingRow NewFCSettingRow() {
            return ((FCSettingRow)(this.NewRow()));
        }

        /// <summary>
        /// Makes NewRow produce FCSettingRow objects, which the indexer and event casts rely on.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
            return new FCSettingRow(builder);
        }

        protected override Type GetRowType() {
            return typeof(FCSettingRow);
        }

        /// <summary>
        /// Base event first, then FCSettingRowChanged with a typed FCSettingRowChangeEvent built
        /// from e.Row and e.Action.
        /// </summary>
        protected override void OnRowChanged(DataRowChangeEventArgs e) {
            base.OnRowChanged(e);
            if ((this.FCSettingRowChanged != null)) {
                this.FCSettingRowChanged(this, new FCSettingRowChangeEvent(((FCSettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowChanging(DataRowChangeEventArgs e) {
            base.OnRowChanging(e);
            if ((this.FCSettingRowChanging != null)) {
                this.FCSettingRowChanging(this, new FCSettingRowChangeEvent(((FCSettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleted(DataRowChangeEventArgs e) {
            base.OnRowDeleted(e);
            if ((this.FCSettingRowDeleted != null)) {
                this.FCSettingRowDeleted(this, new FCSettingRowChangeEvent(((FCSettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleting(DataRowChangeEventArgs e) {
            base.OnRowDeleting(e);
            if ((this.FCSettingRowDeleting != null)) {
                this.FCSettingRowDeleting(this, new FCSettingRowChangeEvent(((FCSettingRow)(e.Row)), e.Action));
            }
        }

        /// <summary>
        /// Removes the row outright rather than marking it Deleted, so it is gone from Rows and
        /// Count at once.
        /// </summary>
        public void RemoveFCSettingRow(FCSettingRow row) {
            this.Rows.Remove(row);
        }
    }

    [Serializable]
    public partial class MJSDBSettingDataTable : DataTable, IEnumerable {

        /// <summary>
        /// The table's only column field. AutoAdd is a bool column.
        /// </summary>
        private DataColumn columnAutoAdd;

        /// <summary>
        /// New table: InitClass adds the single column inside BeginInit and EndInit.
        /// </summary>
        public MJSDBSettingDataTable() {
            this.TableName = "MJSDBSetting";
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        internal MJSDBSettingDataTable(DataTable table) {
            this.TableName = table.TableName;
            if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                this.CaseSensitive = table.CaseSensitive;
            }
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace)) {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }

        protected MJSDBSettingDataTable(SerializationInfo info, StreamingContext context) : base(info, context) {
            this.InitVars();
        }

        public DataColumn AutoAddColumn {
            get {
                return this.columnAutoAdd;
            }
        }

        /// <summary>
        /// One argument fills the single column, and the row is added at once. Calling this twice
        /// leaves two rows, since the table has no key to merge them.
        /// </summary>
        public MJSDBSettingRow AddMJSDBSettingRow(bool AutoAdd) {
            MJSDBSettingRow rowMJSDBSettingRow = ((MJSDBSettingRow)(this.NewRow()));
            object[] columnValuesArray = new object[] {
                    AutoAdd};
            rowMJSDBSettingRow.ItemArray = columnValuesArray;
            this.Rows.Add(rowMJSDBSettingRow);
            return rowMJSDBSettingRow;
        }

        /// <summary>
        /// Row count including rows marked Deleted but not yet accepted. Code that expects at most
        /// one row sees 2 after two Add calls.
        /// </summary>
        [Browsable(false)]
        public int Count {
            get {
                return this.Rows.Count;
            }
        }

        /// <summary>
        /// Casts the row at the index. Index 0 on an empty table throws from the row collection.
        /// </summary>
        public MJSDBSettingRow this[int index] {
            get {
                return ((MJSDBSettingRow)(this.Rows[index]));
            }
        }

        public event MJSDBSettingRowChangeEventHandler MJSDBSettingRowChanging;

        public event MJSDBSettingRowChangeEventHandler MJSDBSettingRowChanged;

        public event MJSDBSettingRowChangeEventHandler MJSDBSettingRowDeleting;

        public event MJSDBSettingRowChangeEventHandler MJSDBSettingRowDeleted;

        /// <summary>
        /// Adds a row made by NewMJSDBSettingRow. Adding the same row twice makes Rows.Add throw
        /// ArgumentException.
        /// </summary>
        public void AddMJSDBSettingRow(MJSDBSettingRow row) {
            this.Rows.Add(row);
        }

        public virtual IEnumerator GetEnumerator() {
            return this.Rows.GetEnumerator();
        }

        /// <summary>
        /// Copies the column without rows, then binds columnAutoAdd to the copy's own column.
        /// </summary>
        public override DataTable Clone() {
            MJSDBSettingDataTable cln = ((MJSDBSettingDataTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        protected override DataTable CreateInstance() {
            return new MJSDBSettingDataTable();
        }

        /// <summary>
        /// Binds the one column field by name. If no AutoAdd column exists, the field is null and
        /// the AutoAdd row property fails.
        /// </summary>
        internal void InitVars() {
            this.columnAutoAdd = base.Columns["AutoAdd"];
        }

        /// <summary>
        /// The bool column is written to XML as an element named AutoAdd, which is the name ReadXml
        /// matches when the file is read back.
        /// </summary>
        private void InitClass() {
            this.columnAutoAdd = new DataColumn("AutoAdd", typeof(bool), null, MappingType.Element);
            base.Columns.Add(this.columnAutoAdd);
        }

        public MJSDBSettingRow NewMJSDBSettingRow() {
            return ((MJSDBSettingRow)(this.NewRow()));
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
            return new MJSDBSettingRow(builder);
        }

        protected override Type GetRowType() {
            return typeof(MJSDBSettingRow);
        }

        /// <summary>
        /// Base RowChanged first, then the typed MJSDBSettingRowChanged event with the same row and
        /// action.
        /// </summary>
        protected override void OnRowChanged(DataRowChangeEventArgs e) {
            base.OnRowChanged(e);
            if ((this.MJSDBSettingRowChanged != null)) {
                this.MJSDBSettingRowChanged(this, new MJSDBSettingRowChangeEvent(((MJSDBSettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowChanging(DataRowChangeEventArgs e) {
            base.OnRowChanging(e);
            if ((this.MJSDBSettingRowChanging != null)) {
                this.MJSDBSettingRowChanging(this, new MJSDBSettingRowChangeEvent(((MJSDBSettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleted(DataRowChangeEventArgs e) {
            base.OnRowDeleted(e);
            if ((this.MJSDBSettingRowDeleted != null)) {
                this.MJSDBSettingRowDeleted(this, new MJSDBSettingRowChangeEvent(((MJSDBSettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleting(DataRowChangeEventArgs e) {
            base.OnRowDeleting(e);
            if ((this.MJSDBSettingRowDeleting != null)) {
                this.MJSDBSettingRowDeleting(this, new MJSDBSettingRowChangeEvent(((MJSDBSettingRow)(e.Row)), e.Action));
            }
        }

        /// <summary>
        /// Removes the row immediately, without leaving a Deleted row behind in Rows.
        /// </summary>
        public void RemoveMJSDBSettingRow(MJSDBSettingRow row) {
            this.Rows.Remove(row);
        }
    }

    [Serializable]
    public partial class FilterSettingDataTable : DataTable, IEnumerable {

        /// <summary>
        /// Six column fields. ID is the key, auto-incremented, non-null and unique, as set at the
        /// end of InitClass.
        /// </summary>
        private DataColumn columnID;
        private DataColumn columnFilter;
        private DataColumn columnCheck;
        private DataColumn columnMode;
        private DataColumn columnType;
        private DataColumn columnComment;

        /// <summary>
        /// New table: InitClass creates the six columns and then the ID key settings inside
        /// BeginInit and EndInit.
        /// </summary>
        public FilterSettingDataTable() {
            this.TableName = "FilterSetting";
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        internal FilterSettingDataTable(DataTable table) {
            this.TableName = table.TableName;
            if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                this.CaseSensitive = table.CaseSensitive;
            }
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace)) {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }

        protected FilterSettingDataTable(SerializationInfo info, StreamingContext context) : base(info, context) {
            this.InitVars();
        }

        public DataColumn IDColumn {
            get {
                return this.columnID;
            }
        }

        public DataColumn FilterColumn {
            get {
                return this.columnFilter;
            }
        }

        public DataColumn CheckColumn {
            get {
                return this.columnCheck;
            }
        }

        public DataColumn ModeColumn {
            get {
                return this.columnMode;
            }
        }

        public DataColumn TypeColumn {
            get {
                return this.columnType;
            }
        }

        public DataColumn CommentColumn {
            get {
                return this.columnComment;
            }
        }

        /// <summary>
        /// ID isn't a parameter. The null first entry makes ItemArray leave ID at the value that
        /// AutoIncrement assigned in NewRow. Example: on a new table with the default seed 0 and
        /// step 1, two calls give IDs 0 and 1. A null Comment stays DBNull.
        /// </summary>
        public FilterSettingRow AddFilterSettingRow(string Filter, bool Check, int Mode, int Type, string Comment) {
            FilterSettingRow rowFilterSettingRow = ((FilterSettingRow)(this.NewRow()));
            object[] columnValuesArray = new object[] {
                    null,
                    Filter,
                    Check,
                    Mode,
                    Type,
                    Comment};
            rowFilterSettingRow.ItemArray = columnValuesArray;
            this.Rows.Add(rowFilterSettingRow);
            return rowFilterSettingRow;
        }

        /// <summary>
        /// Counts every row, including rows marked Deleted that have not been accepted yet.
        /// </summary>
        [Browsable(false)]
        public int Count {
            get {
                return this.Rows.Count;
            }
        }

        /// <summary>
        /// Indexes by position in Rows, not by ID. After a row is removed, index 1 can hold the row
        /// whose ID is 2.
        /// </summary>
        public FilterSettingRow this[int index] {
            get {
                return ((FilterSettingRow)(this.Rows[index]));
            }
        }

        /// <summary>
        /// Typed events raised after the base events by the OnRow... overrides below.
        /// </summary>
        public event FilterSettingRowChangeEventHandler FilterSettingRowChanging;

        public event FilterSettingRowChangeEventHandler FilterSettingRowChanged;

        public event FilterSettingRowChangeEventHandler FilterSettingRowDeleting;

        public event FilterSettingRowChangeEventHandler FilterSettingRowDeleted;

        /// <summary>
        /// Accepts a row from NewFilterSettingRow. If its ID equals one already in the table, the
        /// unique constraint makes Rows.Add throw ConstraintException.
        /// </summary>
        public void AddFilterSettingRow(FilterSettingRow row) {
            this.Rows.Add(row);
        }

        public virtual IEnumerator GetEnumerator() {
            return this.Rows.GetEnumerator();
        }

        /// <summary>
        /// Copies the columns, including the ID column with its AutoIncrement, AllowDBNull and
        /// Unique settings, then binds the column fields to the copy.
        /// </summary>
        public override DataTable Clone() {
            FilterSettingDataTable cln = ((FilterSettingDataTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        protected override DataTable CreateInstance() {
            return new FilterSettingDataTable();
        }

        /// <summary>
        /// Binds the six column fields by name. Any field whose column is absent is left null.
        /// </summary>
        internal void InitVars() {
            this.columnID = base.Columns["ID"];
            this.columnFilter = base.Columns["Filter"];
            this.columnCheck = base.Columns["Check"];
            this.columnMode = base.Columns["Mode"];
            this.columnType = base.Columns["Type"];
            this.columnComment = base.Columns["Comment"];
        }

        /// <summary>
        /// Columns first, key settings after. AutoIncrement, AllowDBNull and Unique are applied to
        /// the ID column once it is already in Columns, and setting Unique adds a unique constraint
        /// to the table.
        /// </summary>
        private void InitClass() {
            this.columnID = new DataColumn("ID", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnID);
            // Filter, Check, Mode, Type and Comment follow ID in this order, which is the order of
            // AddFilterSettingRow's array after its leading null.
            this.columnFilter = new DataColumn("Filter", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnFilter);
            this.columnCheck = new DataColumn("Check", typeof(bool), null, MappingType.Element);
            base.Columns.Add(this.columnCheck);
            this.columnMode = new DataColumn("Mode", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnMode);
            this.columnType = new DataColumn("Type", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnType);
            this.columnComment = new DataColumn("Comment", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnComment);
            // AutoIncrement makes NewRow assign the next ID. IDs read from a file keep their
            // stored values.
            this.columnID.AutoIncrement = true;
            // The ID column can't hold DBNull, so FilterSettingRow.ID reads it without the DBNull
            // handling used by the other properties.
            this.columnID.AllowDBNull = false;
            // Rows held by the table must have distinct IDs. A duplicate makes the add or
            // assignment throw ConstraintException.
            this.columnID.Unique = true;
        }

        /// <summary>
        /// Returns a detached row that already holds its auto-incremented ID and DBNull in the
        /// other columns.
        /// </summary>
        public FilterSettingRow NewFilterSettingRow() {
            return ((FilterSettingRow)(this.NewRow()));
        }

        /// <summary>
        /// Makes NewRow create FilterSettingRow objects for this table.
        /// </summary>
        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
            return new FilterSettingRow(builder);
        }

        protected override Type GetRowType() {
            return typeof(FilterSettingRow);
        }

        /// <summary>
        /// Base RowChanged first, then FilterSettingRowChanged, which wraps the row and action in a
        /// FilterSettingRowChangeEvent.
        /// </summary>
        protected override void OnRowChanged(DataRowChangeEventArgs e) {
            base.OnRowChanged(e);
            if ((this.FilterSettingRowChanged != null)) {
                this.FilterSettingRowChanged(this, new FilterSettingRowChangeEvent(((FilterSettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowChanging(DataRowChangeEventArgs e) {
            base.OnRowChanging(e);
            if ((this.FilterSettingRowChanging != null)) {
                this.FilterSettingRowChanging(this, new FilterSettingRowChangeEvent(((FilterSettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleted(DataRowChangeEventArgs e) {
            base.OnRowDeleted(e);
            if ((this.FilterSettingRowDeleted != null)) {
                this.FilterSettingRowDeleted(this, new FilterSettingRowChangeEvent(((FilterSettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleting(DataRowChangeEventArgs e) {
            base.OnRowDeleting(e);
            if ((this.FilterSettingRowDeleting != null)) {
                this.FilterSettingRowDeleting(this, new FilterSettingRowChangeEvent(((FilterSettingRow)(e.Row)), e.Action));
            }
        }

        /// <summary>
        /// Removes the row outright. Its ID is not handed out again by AutoIncrement, which keeps
        /// counting upward.
        /// </summary>
        public void RemoveFilterSettingRow(FilterSettingRow row) {
            this.Rows.Remove(row);
        }
    }

    [Serializable]
    public partial class DirectorySettingDataTable : DataTable, IEnumerable {

        /// <summary>
        /// The single column, a string. The table has no key, so paths are not checked for
        /// duplicates.
        /// </summary>
        private DataColumn columnBackupPath;

        /// <summary>
        /// New table: InitClass adds BackupPath inside BeginInit and EndInit.
        /// </summary>
        public DirectorySettingDataTable() {
            this.TableName = "DirectorySetting";
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        internal DirectorySettingDataTable(DataTable table) {
            this.TableName = table.TableName;
            if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                this.CaseSensitive = table.CaseSensitive;
            }
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace)) {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }

        protected DirectorySettingDataTable(SerializationInfo info, StreamingContext context) : base(info, context) {
            this.InitVars();
        }

        public DataColumn BackupPathColumn {
            get {
                return this.columnBackupPath;
            }
        }

        /// <summary>
        /// Adds one path row. A null argument leaves BackupPath DBNull, and reading BackupPath on
        /// that row then throws StrongTypingException.
        /// </summary>
        public DirectorySettingRow AddDirectorySettingRow(string BackupPath) {
            DirectorySettingRow rowDirectorySettingRow = ((DirectorySettingRow)(this.NewRow()));
            object[] columnValuesArray = new object[] {
                    BackupPath};
            rowDirectorySettingRow.ItemArray = columnValuesArray;
            this.Rows.Add(rowDirectorySettingRow);
            return rowDirectorySettingRow;
        }

        /// <summary>
        /// Number of path rows, counting rows marked Deleted that have not been accepted yet.
        /// </summary>
        [Browsable(false)]
        public int Count {
            get {
                return this.Rows.Count;
            }
        }

        /// <summary>
        /// Casts the row at the index. Indexing past Count-1 throws from the row collection.
        /// </summary>
        public DirectorySettingRow this[int index] {
            get {
                return ((DirectorySettingRow)(this.Rows[index]));
            }
        }

        public event DirectorySettingRowChangeEventHandler DirectorySettingRowChanging;

        public event DirectorySettingRowChangeEventHandler DirectorySettingRowChanged;

        public event DirectorySettingRowChangeEventHandler DirectorySettingRowDeleting;

        public event DirectorySettingRowChangeEventHandler DirectorySettingRowDeleted;

        public void AddDirectorySettingRow(DirectorySettingRow row) {
            this.Rows.Add(row);
        }

        /// <summary>
        /// Returns the row enumerator, so foreach over the table visits each path row as an object.
        /// </summary>
        public virtual IEnumerator GetEnumerator() {
            return this.Rows.GetEnumerator();
        }

        public override DataTable Clone() {
            DirectorySettingDataTable cln = ((DirectorySettingDataTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        protected override DataTable CreateInstance() {
            return new DirectorySettingDataTable();
        }

        /// <summary>
        /// Binds the column field by name. A table without a BackupPath column leaves it null.
        /// </summary>
        internal void InitVars() {
            this.columnBackupPath = base.Columns["BackupPath"];
        }

        private void InitClass() {
            // A string element column, written to XML as a BackupPath element for each row.
            this.columnBackupPath = new DataColumn("BackupPath", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnBackupPath);
        }

        public DirectorySettingRow NewDirectorySettingRow() {
            return ((DirectorySettingRow)(this.NewRow()));
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
            return new DirectorySettingRow(builder);
        }

        protected override Type GetRowType() {
            return typeof(DirectorySettingRow);
        }

        /// <summary>
        /// Base event first, then DirectorySettingRowChanged with the typed row and action.
        /// </summary>
        protected override void OnRowChanged(DataRowChangeEventArgs e) {
            base.OnRowChanged(e);
            if ((this.DirectorySettingRowChanged != null)) {
                this.DirectorySettingRowChanged(this, new DirectorySettingRowChangeEvent(((DirectorySettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowChanging(DataRowChangeEventArgs e) {
            base.OnRowChanging(e);
            if ((this.DirectorySettingRowChanging != null)) {
                this.DirectorySettingRowChanging(this, new DirectorySettingRowChangeEvent(((DirectorySettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleted(DataRowChangeEventArgs e) {
            base.OnRowDeleted(e);
            if ((this.DirectorySettingRowDeleted != null)) {
                this.DirectorySettingRowDeleted(this, new DirectorySettingRowChangeEvent(((DirectorySettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleting(DataRowChangeEventArgs e) {
            base.OnRowDeleting(e);
            if ((this.DirectorySettingRowDeleting != null)) {
                this.DirectorySettingRowDeleting(this, new DirectorySettingRowChangeEvent(((DirectorySettingRow)(e.Row)), e.Action));
            }
        }

        /// <summary>
        /// Takes the row out of Rows at once, not just marking it Deleted.
        /// </summary>
        public void RemoveDirectorySettingRow(DirectorySettingRow row) {
            this.Rows.Remove(row);
        }
    }

    [Serializable]
    public partial class ScheduleSettingDataTable : DataTable, IEnumerable {

        /// <summary>
        /// Eleven column fields: the auto-incremented ID first, then the ten values that
        /// AddScheduleSettingRow takes in the same order.
        /// </summary>
        private DataColumn columnID;
        private DataColumn columnExecTime;
        private DataColumn columnExecType;
        private DataColumn columnExecSeparate;
        private DataColumn columnExecSepValue;
        private DataColumn columnExecDay;
        private DataColumn columnExecWeek;
        private DataColumn columnExecMonth;
        private DataColumn columnComment;
        private DataColumn columnExecDate;
        private DataColumn columnLastExecTime;

        /// <summary>
        /// New table: InitClass builds the eleven columns and sets up the ID key inside BeginInit
        /// and EndInit.
        /// </summary>
        public ScheduleSettingDataTable() {
            this.TableName = "ScheduleSetting";
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        internal ScheduleSettingDataTable(DataTable table) {
            this.TableName = table.TableName;
            if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                this.CaseSensitive = table.CaseSensitive;
            }
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace)) {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }

        protected ScheduleSettingDataTable(SerializationInfo info, StreamingContext context) : base(info, context) {
            this.InitVars();
        }

        public DataColumn IDColumn {
            get {
                return this.columnID;
            }
        }

        public DataColumn ExecTimeColumn {
            get {
                return this.columnExecTime;
            }
        }

        public DataColumn ExecTypeColumn {
            get {
                return this.columnExecType;
            }
        }

        public DataColumn ExecSeparateColumn {
            get {
                return this.columnExecSeparate;
            }
        }

        public DataColumn ExecSepValueColumn {
            get {
                return this.columnExecSepValue;
            }
        }

        public DataColumn ExecDayColumn {
            get {
                return this.columnExecDay;
            }
        }

        public DataColumn ExecWeekColumn {
            get {
                return this.columnExecWeek;
            }
        }

        public DataColumn ExecMonthColumn {
            get {
                return this.columnExecMonth;
            }
        }

        public DataColumn CommentColumn {
            get {
                return this.columnComment;
            }
        }

        public DataColumn ExecDateColumn {
            get {
                return this.columnExecDate;
            }
        }

        public DataColumn LastExecTimeColumn {
            get {
                return this.columnLastExecTime;
            }
        }

        /// <summary>
        /// The null first entry leaves ID to AutoIncrement, and the other ten arguments fill
        /// ExecTime through LastExecTime in order. ExecType and ExecSeparate are sbyte.
        /// MLWDataBaseClass.ScheduleExecType, whose summary names ScheduleSetting.ExecType,
        /// declares Daily, Weekly, Appoint and Monthly, which take 0 to 3 by default.
        /// </summary>
        public ScheduleSettingRow AddScheduleSettingRow(DateTime ExecTime, sbyte ExecType, sbyte ExecSeparate, decimal ExecSepValue, DateTime ExecDay, int ExecWeek, int ExecMonth, string Comment, DateTime ExecDate, DateTime LastExecTime) {
            ScheduleSettingRow rowScheduleSettingRow = ((ScheduleSettingRow)(this.NewRow()));
            object[] columnValuesArray = new object[] {
                    null,
                    ExecTime,
                    ExecType,
                    ExecSeparate,
                    ExecSepValue,
                    ExecDay,
                    ExecWeek,
                    ExecMonth,
                    Comment,
                    ExecDate,
                    LastExecTime};
            rowScheduleSettingRow.ItemArray = columnValuesArray;
            this.Rows.Add(rowScheduleSettingRow);
            return rowScheduleSettingRow;
        }

        /// <summary>
        /// Counts rows in Rows, including rows marked Deleted that have not been accepted yet.
        /// </summary>
        [Browsable(false)]
        public int Count {
            get {
                return this.Rows.Count;
            }
        }

        /// <summary>
        /// Positional index, not an ID lookup. The row at index 0 need not have ID 0 once rows have
        /// been removed.
        /// </summary>
        public ScheduleSettingRow this[int index] {
            get {
                return ((ScheduleSettingRow)(this.Rows[index]));
            }
        }

        public event ScheduleSettingRowChangeEventHandler ScheduleSettingRowChanging;

        public event ScheduleSettingRowChangeEventHandler ScheduleSettingRowChanged;

        public event ScheduleSettingRowChangeEventHandler ScheduleSettingRowDeleting;

        public event ScheduleSettingRowChangeEventHandler ScheduleSettingRowDeleted;

        /// <summary>
        /// Adds a row made by NewScheduleSettingRow. An ID already used by another row makes
        /// Rows.Add throw ConstraintException.
        /// </summary>
        public void AddScheduleSettingRow(ScheduleSettingRow row) {
            this.Rows.Add(row);
        }

        public virtual IEnumerator GetEnumerator() {
            return this.Rows.GetEnumerator();
        }

        /// <summary>
        /// Copies the eleven columns and their ID key settings, then binds the copy's fields.
        /// </summary>
        public override DataTable Clone() {
            ScheduleSettingDataTable cln = ((ScheduleSettingDataTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        protected override DataTable CreateInstance() {
            return new ScheduleSettingDataTable();
        }

        /// <summary>
        /// Binds all eleven fields by name. Both Comment fields, here and in FilterSetting, bind to
        /// columns named Comment in their own table only.
        /// </summary>
        internal void InitVars() {
            this.columnID = base.Columns["ID"];
            this.columnExecTime = base.Columns["ExecTime"];
            this.columnExecType = base.Columns["ExecType"];
            this.columnExecSeparate = base.Columns["ExecSeparate"];
            this.columnExecSepValue = base.Columns["ExecSepValue"];
            this.columnExecDay = base.Columns["ExecDay"];
            this.columnExecWeek = base.Columns["ExecWeek"];
            this.columnExecMonth = base.Columns["ExecMonth"];
            this.columnComment = base.Columns["Comment"];
            this.columnExecDate = base.Columns["ExecDate"];
            this.columnLastExecTime = base.Columns["LastExecTime"];
        }

        /// <summary>
        /// ExecTime, ExecDay, ExecDate and LastExecTime are all DateTime columns, so the column
        /// names alone tell them apart.
        /// </summary>
        private void InitClass() {
            this.columnID = new DataColumn("ID", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnID);
            this.columnExecTime = new DataColumn("ExecTime", typeof(DateTime), null, MappingType.Element);
            base.Columns.Add(this.columnExecTime);
            // sbyte columns: ExecType and ExecSeparate accept only values from -128 to 127.
            this.columnExecType = new DataColumn("ExecType", typeof(sbyte), null, MappingType.Element);
            base.Columns.Add(this.columnExecType);
            this.columnExecSeparate = new DataColumn("ExecSeparate", typeof(sbyte), null, MappingType.Element);
            base.Columns.Add(this.columnExecSeparate);
            this.columnExecSepValue = new DataColumn("ExecSepValue", typeof(decimal), null, MappingType.Element);
            base.Columns.Add(this.columnExecSepValue);
            this.columnExecDay = new DataColumn("ExecDay", typeof(DateTime), null, MappingType.Element);
            base.Columns.Add(this.columnExecDay);
            this.columnExecWeek = new DataColumn("ExecWeek", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnExecWeek);
            this.columnExecMonth = new DataColumn("ExecMonth", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnExecMonth);
            this.columnComment = new DataColumn("Comment", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnComment);
            this.columnExecDate = new DataColumn("ExecDate", typeof(DateTime), null, MappingType.Element);
            base.Columns.Add(this.columnExecDate);
            this.columnLastExecTime = new DataColumn("LastExecTime", typeof(DateTime), null, MappingType.Element);
            base.Columns.Add(this.columnLastExecTime);
            // Same key setup as FilterSetting: new rows get the next ID, DBNull is refused, and
            // duplicate IDs are rejected.
            this.columnID.AutoIncrement = true;
            this.columnID.AllowDBNull = false;
            this.columnID.Unique = true;
        }

        /// <summary>
        /// Returns a detached row that already holds its generated ID. The other columns start as
        /// DBNull until they are set.
        /// </summary>
        public ScheduleSettingRow NewScheduleSettingRow() {
            return ((ScheduleSettingRow)(this.NewRow()));
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
            return new ScheduleSettingRow(builder);
        }

        protected override Type GetRowType() {
            return typeof(ScheduleSettingRow);
        }

        /// <summary>
        /// Base RowChanged first, then ScheduleSettingRowChanged with a typed
        /// ScheduleSettingRowChangeEvent.
        /// </summary>
        protected override void OnRowChanged(DataRowChangeEventArgs e) {
            base.OnRowChanged(e);
            if ((this.ScheduleSettingRowChanged != null)) {
                this.ScheduleSettingRowChanged(this, new ScheduleSettingRowChangeEvent(((ScheduleSettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowChanging(DataRowChangeEventArgs e) {
            base.OnRowChanging(e);
            if ((this.ScheduleSettingRowChanging != null)) {
                this.ScheduleSettingRowChanging(this, new ScheduleSettingRowChangeEvent(((ScheduleSettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleted(DataRowChangeEventArgs e) {
            base.OnRowDeleted(e);
            if ((this.ScheduleSettingRowDeleted != null)) {
                this.ScheduleSettingRowDeleted(this, new ScheduleSettingRowChangeEvent(((ScheduleSettingRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleting(DataRowChangeEventArgs e) {
            base.OnRowDeleting(e);
            if ((this.ScheduleSettingRowDeleting != null)) {
                this.ScheduleSettingRowDeleting(this, new ScheduleSettingRowChangeEvent(((ScheduleSettingRow)(e.Row)), e.Action));
            }
        }

        /// <summary>
        /// Removes the row from Rows at once. Its ID is not reused by later NewRow calls.
        /// </summary>
        public void RemoveScheduleSettingRow(ScheduleSettingRow row) {
            this.Rows.Remove(row);
        }
    }

    [Serializable]
    public partial class PRIDAZOInstalledDataTable : DataTable, IEnumerable {

        /// <summary>
        /// ID is the auto-incremented key. ApplicationName, InstallPath and Enabled follow in
        /// AddPRIDAZOInstalledRow's order.
        /// </summary>
        private DataColumn columnID;
        private DataColumn columnApplicationName;
        private DataColumn columnInstallPath;
        private DataColumn columnEnabled;

        public PRIDAZOInstalledDataTable() {
            this.TableName = "PRIDAZOInstalled";
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        internal PRIDAZOInstalledDataTable(DataTable table) {
            this.TableName = table.TableName;
            if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                this.CaseSensitive = table.CaseSensitive;
            }
            if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                this.Locale = table.Locale;
            }
            if ((table.Namespace != table.DataSet.Namespace)) {
                this.Namespace = table.Namespace;
            }
            this.Prefix = table.Prefix;
            this.MinimumCapacity = table.MinimumCapacity;
        }

        protected PRIDAZOInstalledDataTable(SerializationInfo info, StreamingContext context) : base(info, context) {
            this.InitVars();
        }

        public DataColumn IDColumn {
            get {
                return this.columnID;
            }
        }

        public DataColumn ApplicationNameColumn {
            get {
                return this.columnApplicationName;
            }
        }

        public DataColumn InstallPathColumn {
            get {
                return this.columnInstallPath;
            }
        }

        public DataColumn EnabledColumn {
            get {
                return this.columnEnabled;
            }
        }

        /// <summary>
        /// Adds one entry with a generated ID. Example: on a new, empty table, the first call gets
        /// ID 0 and the next gets 1. Null name or path arguments leave those columns DBNull.
        /// </summary>
        public PRIDAZOInstalledRow AddPRIDAZOInstalledRow(string ApplicationName, string InstallPath, bool Enabled) {
            PRIDAZOInstalledRow rowPRIDAZOInstalledRow = ((PRIDAZOInstalledRow)(this.NewRow()));
            object[] columnValuesArray = new object[] {
                    null,
                    ApplicationName,
                    InstallPath,
                    Enabled};
            rowPRIDAZOInstalledRow.ItemArray = columnValuesArray;
            this.Rows.Add(rowPRIDAZOInstalledRow);
            return rowPRIDAZOInstalledRow;
        }

        /// <summary>
        /// Row count, counting rows marked Deleted that have not been accepted yet.
        /// </summary>
        [Browsable(false)]
        public int Count {
            get {
                return this.Rows.Count;
            }
        }

        /// <summary>
        /// Casts the row at a position in Rows. Use the ID property, not the index, to identify an
        /// entry.
        /// </summary>
        public PRIDAZOInstalledRow this[int index] {
            get {
                return ((PRIDAZOInstalledRow)(this.Rows[index]));
            }
        }

        public event PRIDAZOInstalledRowChangeEventHandler PRIDAZOInstalledRowChanging;

        public event PRIDAZOInstalledRowChangeEventHandler PRIDAZOInstalledRowChanged;

        public event PRIDAZOInstalledRowChangeEventHandler PRIDAZOInstalledRowDeleting;

        public event PRIDAZOInstalledRowChangeEventHandler PRIDAZOInstalledRowDeleted;

        /// <summary>
        /// Adds a row made by NewPRIDAZOInstalledRow. A duplicate ID makes Rows.Add throw
        /// ConstraintException.
        /// </summary>
        public void AddPRIDAZOInstalledRow(PRIDAZOInstalledRow row) {
            this.Rows.Add(row);
        }

        public virtual IEnumerator GetEnumerator() {
            return this.Rows.GetEnumerator();
        }

        /// <summary>
        /// Copies the columns and the ID key settings, then binds the copy's four fields.
        /// </summary>
        public override DataTable Clone() {
            PRIDAZOInstalledDataTable cln = ((PRIDAZOInstalledDataTable)(base.Clone()));
            cln.InitVars();
            return cln;
        }

        protected override DataTable CreateInstance() {
            return new PRIDAZOInstalledDataTable();
        }

        /// <summary>
        /// Binds the four fields by name. An absent column leaves its field null.
        /// </summary>
        internal void InitVars() {
            this.columnID = base.Columns["ID"];
            this.columnApplicationName = base.Columns["ApplicationName"];
            this.columnInstallPath = base.Columns["InstallPath"];
            this.columnEnabled = base.Columns["Enabled"];
        }

        /// <summary>
        /// The four columns are added first, then the ID column is made auto-incremented, non-null
        /// and unique.
        /// </summary>
        private void InitClass() {
            this.columnID = new DataColumn("ID", typeof(int), null, MappingType.Element);
            base.Columns.Add(this.columnID);
            this.columnApplicationName = new DataColumn("ApplicationName", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnApplicationName);
            this.columnInstallPath = new DataColumn("InstallPath", typeof(string), null, MappingType.Element);
            base.Columns.Add(this.columnInstallPath);
            this.columnEnabled = new DataColumn("Enabled", typeof(bool), null, MappingType.Element);
            base.Columns.Add(this.columnEnabled);
            this.columnID.AutoIncrement = true;
            this.columnID.AllowDBNull = false;
            this.columnID.Unique = true;
        }

        public PRIDAZOInstalledRow NewPRIDAZOInstalledRow() {
            return ((PRIDAZOInstalledRow)(this.NewRow()));
        }

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
            return new PRIDAZOInstalledRow(builder);
        }

        protected override Type GetRowType() {
            return typeof(PRIDAZOInstalledRow);
        }

        /// <summary>
        /// Base event first, then the typed PRIDAZOInstalledRowChanged event with the same row and
        /// action.
        /// </summary>
        protected override void OnRowChanged(DataRowChangeEventArgs e) {
            base.OnRowChanged(e);
            if ((this.PRIDAZOInstalledRowChanged != null)) {
                this.PRIDAZOInstalledRowChanged(this, new PRIDAZOInstalledRowChangeEvent(((PRIDAZOInstalledRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowChanging(DataRowChangeEventArgs e) {
            base.OnRowChanging(e);
            if ((this.PRIDAZOInstalledRowChanging != null)) {
                this.PRIDAZOInstalledRowChanging(this, new PRIDAZOInstalledRowChangeEvent(((PRIDAZOInstalledRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleted(DataRowChangeEventArgs e) {
            base.OnRowDeleted(e);
            if ((this.PRIDAZOInstalledRowDeleted != null)) {
                this.PRIDAZOInstalledRowDeleted(this, new PRIDAZOInstalledRowChangeEvent(((PRIDAZOInstalledRow)(e.Row)), e.Action));
            }
        }

        protected override void OnRowDeleting(DataRowChangeEventArgs e) {
            base.OnRowDeleting(e);
            if ((this.PRIDAZOInstalledRowDeleting != null)) {
                this.PRIDAZOInstalledRowDeleting(this, new PRIDAZOInstalledRowChangeEvent(((PRIDAZOInstalledRow)(e.Row)), e.Action));
            }
        }

        /// <summary>
        /// Removes the entry outright, so it no longer appears in Rows or Count.
        /// </summary>
        public void RemovePRIDAZOInstalledRow(PRIDAZOInstalledRow row) {
            this.Rows.Remove(row);
        }
    }

    public partial class EnvSettingRow : DataRow {

        /// <summary>
        /// Typed parent table, cached at construction so each property can reach its DataColumn
        /// objects without casting Table every time.
        /// </summary>
        private EnvSettingDataTable tableEnvSetting;

        /// <summary>
        /// The cast expects the builder to belong to an EnvSettingDataTable. A row built for a
        /// different table type would make it throw InvalidCastException.
        /// </summary>
        internal EnvSettingRow(DataRowBuilder rb) : base(rb) {
            this.tableEnvSetting = ((EnvSettingDataTable)(this.Table));
        }

        /// <summary>
        /// Reads by DataColumn object, not by name. DBNull can't be cast to string, so the
        /// InvalidCastException is rethrown as StrongTypingException naming the column and table.
        /// Call IsSerialCodeNull first to avoid it.
        /// </summary>
        public string SerialCode {
            get {
                try {
                    return ((string)(this[this.tableEnvSetting.SerialCodeColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'SerialCode\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            // Stores the value in the column. To store DBNull, use SetSerialCodeNull.
            set {
                this[this.tableEnvSetting.SerialCodeColumn] = value;
            }
        }

        /// <summary>
        /// The getter unboxes the stored value to int. DBNull fails that cast too and is reported
        /// as StrongTypingException.
        /// </summary>
        public int KeepGenerations {
            get {
                try {
                    return ((int)(this[this.tableEnvSetting.KeepGenerationsColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'KeepGenerations\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.KeepGenerationsColumn] = value;
            }
        }

        public string BeforeExecPath {
            get {
                try {
                    return ((string)(this[this.tableEnvSetting.BeforeExecPathColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'BeforeExecPath\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.BeforeExecPathColumn] = value;
            }
        }

        public string AfterExecPath {
            get {
                try {
                    return ((string)(this[this.tableEnvSetting.AfterExecPathColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'AfterExecPath\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.AfterExecPathColumn] = value;
            }
        }

        public string TempDir {
            get {
                try {
                    return ((string)(this[this.tableEnvSetting.TempDirColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'TempDir\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.TempDirColumn] = value;
            }
        }

        /// <summary>
        /// The getter unboxes Login as sbyte, so the setter and AddEnvSettingRow take sbyte values.
        /// </summary>
        public sbyte Login {
            get {
                try {
                    return ((sbyte)(this[this.tableEnvSetting.LoginColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Login\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.LoginColumn] = value;
            }
        }

        /// <summary>
        /// A string column read like SerialCode. An unset LoginPassword throws on read rather than
        /// returning null or an empty string.
        /// </summary>
        public string LoginPassword {
            get {
                try {
                    return ((string)(this[this.tableEnvSetting.LoginPasswordColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'LoginPassword\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.LoginPasswordColumn] = value;
            }
        }

        public bool VersionCheck {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.VersionCheckColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'VersionCheck\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.VersionCheckColumn] = value;
            }
        }

        public string AccountUser {
            get {
                try {
                    return ((string)(this[this.tableEnvSetting.AccountUserColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'AccountUser\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.AccountUserColumn] = value;
            }
        }

        public string AccountPassword {
            get {
                try {
                    return ((string)(this[this.tableEnvSetting.AccountPasswordColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'AccountPassword\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.AccountPasswordColumn] = value;
            }
        }

        public bool RestartWebDAV {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.RestartWebDAVColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'RestartWebDAV\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.RestartWebDAVColumn] = value;
            }
        }

        public string PRIDAZOSystemFlag {
            get {
                try {
                    return ((string)(this[this.tableEnvSetting.PRIDAZOSystemFlagColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'PRIDAZOSystemFlag\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.PRIDAZOSystemFlagColumn] = value;
            }
        }

        public bool SubVersion {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.SubVersionColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'SubVersion\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.SubVersionColumn] = value;
            }
        }

        public bool FilterExt {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.FilterExtColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'FilterExt\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.FilterExtColumn] = value;
            }
        }

        public bool Presumption {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.PresumptionColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Presumption\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.PresumptionColumn] = value;
            }
        }

        public bool MirrorDelete {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.MirrorDeleteColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'MirrorDelete\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.MirrorDeleteColumn] = value;
            }
        }

        /// <summary>
        /// UsedSize and CapacityMaxCA are read as long values. A row that never had them set throws
        /// StrongTypingException, so check IsUsedSizeNull first.
        /// </summary>
        public long UsedSize {
            get {
                try {
                    return ((long)(this[this.tableEnvSetting.UsedSizeColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'UsedSize\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.UsedSizeColumn] = value;
            }
        }

        public long CapacityMaxCA {
            get {
                try {
                    return ((long)(this[this.tableEnvSetting.CapacityMaxCAColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'CapacityMaxCA\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.CapacityMaxCAColumn] = value;
            }
        }

        public string MasterNameCA {
            get {
                try {
                    return ((string)(this[this.tableEnvSetting.MasterNameCAColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'MasterNameCA\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.MasterNameCAColumn] = value;
            }
        }

        /// <summary>
        /// UserNumberCA is read as decimal, not string, so leading zeros are not kept. A value of
        /// 00123 is held as 123.
        /// </summary>
        public decimal UserNumberCA {
            get {
                try {
                    return ((decimal)(this[this.tableEnvSetting.UserNumberCAColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'UserNumberCA\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.UserNumberCAColumn] = value;
            }
        }

        public string CommentCA {
            get {
                try {
                    return ((string)(this[this.tableEnvSetting.CommentCAColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'CommentCA\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.CommentCAColumn] = value;
            }
        }

        /// <summary>
        /// TrialCA is read as bool. A DBNull value throws StrongTypingException rather than reading
        /// as false.
        /// </summary>
        public bool TrialCA {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.TrialCAColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'TrialCA\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.TrialCAColumn] = value;
            }
        }

        /// <summary>
        /// The getter unboxes to DateTime. Reading a row whose dates were never set throws
        /// StrongTypingException, so check IsBeginningDateTimeCANull before reading.
        /// </summary>
        public DateTime BeginningDateTimeCA {
            get {
                try {
                    return ((DateTime)(this[this.tableEnvSetting.BeginningDateTimeCAColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'BeginningDateTimeCA\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.BeginningDateTimeCAColumn] = value;
            }
        }

        public DateTime EndDateTimeCA {
            get {
                try {
                    return ((DateTime)(this[this.tableEnvSetting.EndDateTimeCAColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'EndDateTimeCA\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.EndDateTimeCAColumn] = value;
            }
        }

        public string Reservation01CA {
            get {
                try {
                    return ((string)(this[this.tableEnvSetting.Reservation01CAColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Reservation01CA\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.Reservation01CAColumn] = value;
            }
        }

        public string Reservation02CA {
            get {
                try {
                    return ((string)(this[this.tableEnvSetting.Reservation02CAColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Reservation02CA\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.Reservation02CAColumn] = value;
            }
        }

        public string Reservation03CA {
            get {
                try {
                    return ((string)(this[this.tableEnvSetting.Reservation03CAColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Reservation03CA\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.Reservation03CAColumn] = value;
            }
        }

        /// <summary>
        /// ReportLineMax is read as decimal, while ReportSaveDateMax below is read as int, so
        /// callers convert each to its own type.
        /// </summary>
        public decimal ReportLineMax {
            get {
                try {
                    return ((decimal)(this[this.tableEnvSetting.ReportLineMaxColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ReportLineMax\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.ReportLineMaxColumn] = value;
            }
        }

        public int ReportSaveDateMax {
            get {
                try {
                    return ((int)(this[this.tableEnvSetting.ReportSaveDateMaxColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ReportSaveDateMax\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.ReportSaveDateMaxColumn] = value;
            }
        }

        public bool SavePassword {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.SavePasswordColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'SavePassword\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.SavePasswordColumn] = value;
            }
        }

        public bool Verification {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.VerificationColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Verification\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.VerificationColumn] = value;
            }
        }

        public bool PRIDAZOAppFlg {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.PRIDAZOAppFlgColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'PRIDAZOAppFlg\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.PRIDAZOAppFlgColumn] = value;
            }
        }

        public bool EMailFlag {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.EMailFlagColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'EMailFlag\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.EMailFlagColumn] = value;
            }
        }

        public string EMailAddress {
            get {
                try {
                    return ((string)(this[this.tableEnvSetting.EMailAddressColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'EMailAddress\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.EMailAddressColumn] = value;
            }
        }

        public bool EMailLogViewFlag {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.EMailLogViewFlagColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'EMailLogViewFlag\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.EMailLogViewFlagColumn] = value;
            }
        }

        public int EMailLogViewTime {
            get {
                try {
                    return ((int)(this[this.tableEnvSetting.EMailLogViewTimeColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'EMailLogViewTime\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.EMailLogViewTimeColumn] = value;
            }
        }

        /// <summary>
        /// EMailRecieveFlags is read as int, and the name is used as spelled. Its XML element
        /// carries the same spelling.
        /// </summary>
        public int EMailRecieveFlags {
            get {
                try {
                    return ((int)(this[this.tableEnvSetting.EMailRecieveFlagsColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'EMailRecieveFlags\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.EMailRecieveFlagsColumn] = value;
            }
        }

        public decimal RestartDelayTime {
            get {
                try {
                    return ((decimal)(this[this.tableEnvSetting.RestartDelayTimeColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'RestartDelayTime\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.RestartDelayTimeColumn] = value;
            }
        }

        public int ArchiveMode {
            get {
                try {
                    return ((int)(this[this.tableEnvSetting.ArchiveModeColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ArchiveMode\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.ArchiveModeColumn] = value;
            }
        }

        public bool FilterRegExp {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.FilterRegExpColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'FilterRegExp\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.FilterRegExpColumn] = value;
            }
        }

        public bool DriveCheckFlg {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.DriveCheckFlgColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'DriveCheckFlg\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.DriveCheckFlgColumn] = value;
            }
        }

        /// <summary>
        /// Goes through the by-name EMailUnExecWarnTermColumn. As with the other columns, DBNull
        /// becomes StrongTypingException.
        /// </summary>
        public int EMailUnExecWarnTerm {
            get {
                try {
                    return ((int)(this[this.tableEnvSetting.EMailUnExecWarnTermColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'EMailUnExecWarnTerm\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.EMailUnExecWarnTermColumn] = value;
            }
        }

        public bool SkipUnfinishFlag {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.SkipUnfinishFlagColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'SkipUnfinishFlag\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.SkipUnfinishFlagColumn] = value;
            }
        }

        public bool AutoShutdownFlag {
            get {
                try {
                    return ((bool)(this[this.tableEnvSetting.AutoShutdownFlagColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'AutoShutdownFlag\' in table \'EnvSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableEnvSetting.AutoShutdownFlagColumn] = value;
            }
        }

        /// <summary>
        /// Null test for SerialCode. Each typed getter in this class throws on DBNull, so these
        /// Is...Null methods are the way to test a column before reading it.
        /// </summary>
        public bool IsSerialCodeNull() {
            return this.IsNull(this.tableEnvSetting.SerialCodeColumn);
        }

        /// <summary>
        /// Stores DBNull (Convert.DBNull is DBNull.Value). This class clears a column only through
        /// these Set...Null methods.
        /// </summary>
        public void SetSerialCodeNull() {
            this[this.tableEnvSetting.SerialCodeColumn] = Convert.DBNull;
        }

        public bool IsKeepGenerationsNull() {
            return this.IsNull(this.tableEnvSetting.KeepGenerationsColumn);
        }

        public void SetKeepGenerationsNull() {
            this[this.tableEnvSetting.KeepGenerationsColumn] = Convert.DBNull;
        }

        public bool IsBeforeExecPathNull() {
            return this.IsNull(this.tableEnvSetting.BeforeExecPathColumn);
        }

        public void SetBeforeExecPathNull() {
            this[this.tableEnvSetting.BeforeExecPathColumn] = Convert.DBNull;
        }

        public bool IsAfterExecPathNull() {
            return this.IsNull(this.tableEnvSetting.AfterExecPathColumn);
        }

        public void SetAfterExecPathNull() {
            this[this.tableEnvSetting.AfterExecPathColumn] = Convert.DBNull;
        }

        public bool IsTempDirNull() {
            return this.IsNull(this.tableEnvSetting.TempDirColumn);
        }

        public void SetTempDirNull() {
            this[this.tableEnvSetting.TempDirColumn] = Convert.DBNull;
        }

        public bool IsLoginNull() {
            return this.IsNull(this.tableEnvSetting.LoginColumn);
        }

        public void SetLoginNull() {
            this[this.tableEnvSetting.LoginColumn] = Convert.DBNull;
        }

        public bool IsLoginPasswordNull() {
            return this.IsNull(this.tableEnvSetting.LoginPasswordColumn);
        }

        public void SetLoginPasswordNull() {
            this[this.tableEnvSetting.LoginPasswordColumn] = Convert.DBNull;
        }

        public bool IsVersionCheckNull() {
            return this.IsNull(this.tableEnvSetting.VersionCheckColumn);
        }

        public void SetVersionCheckNull() {
            this[this.tableEnvSetting.VersionCheckColumn] = Convert.DBNull;
        }

        public bool IsAccountUserNull() {
            return this.IsNull(this.tableEnvSetting.AccountUserColumn);
        }

        public void SetAccountUserNull() {
            this[this.tableEnvSetting.AccountUserColumn] = Convert.DBNull;
        }

        public bool IsAccountPasswordNull() {
            return this.IsNull(this.tableEnvSetting.AccountPasswordColumn);
        }

        public void SetAccountPasswordNull() {
            this[this.tableEnvSetting.AccountPasswordColumn] = Convert.DBNull;
        }

        public bool IsRestartWebDAVNull() {
            return this.IsNull(this.tableEnvSetting.RestartWebDAVColumn);
        }

        public void SetRestartWebDAVNull() {
            this[this.tableEnvSetting.RestartWebDAVColumn] = Convert.DBNull;
        }

        public bool IsPRIDAZOSystemFlagNull() {
            return this.IsNull(this.tableEnvSetting.PRIDAZOSystemFlagColumn);
        }

        public void SetPRIDAZOSystemFlagNull() {
            this[this.tableEnvSetting.PRIDAZOSystemFlagColumn] = Convert.DBNull;
        }

        public bool IsSubVersionNull() {
            return this.IsNull(this.tableEnvSetting.SubVersionColumn);
        }

        public void SetSubVersionNull() {
            this[this.tableEnvSetting.SubVersionColumn] = Convert.DBNull;
        }

        public bool IsFilterExtNull() {
            return this.IsNull(this.tableEnvSetting.FilterExtColumn);
        }

        public void SetFilterExtNull() {
            this[this.tableEnvSetting.FilterExtColumn] = Convert.DBNull;
        }

        public bool IsPresumptionNull() {
            return this.IsNull(this.tableEnvSetting.PresumptionColumn);
        }

        public void SetPresumptionNull() {
            this[this.tableEnvSetting.PresumptionColumn] = Convert.DBNull;
        }

        public bool IsMirrorDeleteNull() {
            return this.IsNull(this.tableEnvSetting.MirrorDeleteColumn);
        }

        public void SetMirrorDeleteNull() {
            this[this.tableEnvSetting.MirrorDeleteColumn] = Convert.DBNull;
        }

        public bool IsUsedSizeNull() {
            return this.IsNull(this.tableEnvSetting.UsedSizeColumn);
        }

        public void SetUsedSizeNull() {
            this[this.tableEnvSetting.UsedSizeColumn] = Convert.DBNull;
        }

        public bool IsCapacityMaxCANull() {
            return this.IsNull(this.tableEnvSetting.CapacityMaxCAColumn);
        }

        public void SetCapacityMaxCANull() {
            this[this.tableEnvSetting.CapacityMaxCAColumn] = Convert.DBNull;
        }

        public bool IsMasterNameCANull() {
            return this.IsNull(this.tableEnvSetting.MasterNameCAColumn);
        }

        public void SetMasterNameCANull() {
            this[this.tableEnvSetting.MasterNameCAColumn] = Convert.DBNull;
        }

        public bool IsUserNumberCANull() {
            return this.IsNull(this.tableEnvSetting.UserNumberCAColumn);
        }

        public void SetUserNumberCANull() {
            this[this.tableEnvSetting.UserNumberCAColumn] = Convert.DBNull;
        }

        public bool IsCommentCANull() {
            return this.IsNull(this.tableEnvSetting.CommentCAColumn);
        }

        public void SetCommentCANull() {
            this[this.tableEnvSetting.CommentCAColumn] = Convert.DBNull;
        }

        public bool IsTrialCANull() {
            return this.IsNull(this.tableEnvSetting.TrialCAColumn);
        }

        public void SetTrialCANull() {
            this[this.tableEnvSetting.TrialCAColumn] = Convert.DBNull;
        }

        public bool IsBeginningDateTimeCANull() {
            return this.IsNull(this.tableEnvSetting.BeginningDateTimeCAColumn);
        }

        public void SetBeginningDateTimeCANull() {
            this[this.tableEnvSetting.BeginningDateTimeCAColumn] = Convert.DBNull;
        }

        public bool IsEndDateTimeCANull() {
            return this.IsNull(this.tableEnvSetting.EndDateTimeCAColumn);
        }

        public void SetEndDateTimeCANull() {
            this[this.tableEnvSetting.EndDateTimeCAColumn] = Convert.DBNull;
        }

        public bool IsReservation01CANull() {
            return this.IsNull(this.tableEnvSetting.Reservation01CAColumn);
        }

        public void SetReservation01CANull() {
            this[this.tableEnvSetting.Reservation01CAColumn] = Convert.DBNull;
        }

        public bool IsReservation02CANull() {
            return this.IsNull(this.tableEnvSetting.Reservation02CAColumn);
        }

        public void SetReservation02CANull() {
            this[this.tableEnvSetting.Reservation02CAColumn] = Convert.DBNull;
        }

        public bool IsReservation03CANull() {
            return this.IsNull(this.tableEnvSetting.Reservation03CAColumn);
        }

        public void SetReservation03CANull() {
            this[this.tableEnvSetting.Reservation03CAColumn] = Convert.DBNull;
        }

        public bool IsReportLineMaxNull() {
            return this.IsNull(this.tableEnvSetting.ReportLineMaxColumn);
        }

        public void SetReportLineMaxNull() {
            this[this.tableEnvSetting.ReportLineMaxColumn] = Convert.DBNull;
        }

        public bool IsReportSaveDateMaxNull() {
            return this.IsNull(this.tableEnvSetting.ReportSaveDateMaxColumn);
        }

        public void SetReportSaveDateMaxNull() {
            this[this.tableEnvSetting.ReportSaveDateMaxColumn] = Convert.DBNull;
        }

        public bool IsSavePasswordNull() {
            return this.IsNull(this.tableEnvSetting.SavePasswordColumn);
        }

        public void SetSavePasswordNull() {
            this[this.tableEnvSetting.SavePasswordColumn] = Convert.DBNull;
        }

        public bool IsVerificationNull() {
            return this.IsNull(this.tableEnvSetting.VerificationColumn);
        }

        public void SetVerificationNull() {
            this[this.tableEnvSetting.VerificationColumn] = Convert.DBNull;
        }

        public bool IsPRIDAZOAppFlgNull() {
            return this.IsNull(this.tableEnvSetting.PRIDAZOAppFlgColumn);
        }

        public void SetPRIDAZOAppFlgNull() {
            this[this.tableEnvSetting.PRIDAZOAppFlgColumn] = Convert.DBNull;
        }

        public bool IsEMailFlagNull() {
            return this.IsNull(this.tableEnvSetting.EMailFlagColumn);
        }

        public void SetEMailFlagNull() {
            this[this.tableEnvSetting.EMailFlagColumn] = Convert.DBNull;
        }

        public bool IsEMailAddressNull() {
            return this.IsNull(this.tableEnvSetting.EMailAddressColumn);
        }

        public void SetEMailAddressNull() {
            this[this.tableEnvSetting.EMailAddressColumn] = Convert.DBNull;
        }

        public bool IsEMailLogViewFlagNull() {
            return this.IsNull(this.tableEnvSetting.EMailLogViewFlagColumn);
        }

        public void SetEMailLogViewFlagNull() {
            this[this.tableEnvSetting.EMailLogViewFlagColumn] = Convert.DBNull;
        }

        public bool IsEMailLogViewTimeNull() {
            return this.IsNull(this.tableEnvSetting.EMailLogViewTimeColumn);
        }

        public void SetEMailLogViewTimeNull() {
            this[this.tableEnvSetting.EMailLogViewTimeColumn] = Convert.DBNull;
        }

        public bool IsEMailRecieveFlagsNull() {
            return this.IsNull(this.tableEnvSetting.EMailRecieveFlagsColumn);
        }

        public void SetEMailRecieveFlagsNull() {
            this[this.tableEnvSetting.EMailRecieveFlagsColumn] = Convert.DBNull;
        }

        public bool IsRestartDelayTimeNull() {
            return this.IsNull(this.tableEnvSetting.RestartDelayTimeColumn);
        }

        public void SetRestartDelayTimeNull() {
            this[this.tableEnvSetting.RestartDelayTimeColumn] = Convert.DBNull;
        }

        public bool IsArchiveModeNull() {
            return this.IsNull(this.tableEnvSetting.ArchiveModeColumn);
        }

        public void SetArchiveModeNull() {
            this[this.tableEnvSetting.ArchiveModeColumn] = Convert.DBNull;
        }

        public bool IsFilterRegExpNull() {
            return this.IsNull(this.tableEnvSetting.FilterRegExpColumn);
        }

        public void SetFilterRegExpNull() {
            this[this.tableEnvSetting.FilterRegExpColumn] = Convert.DBNull;
        }

        public bool IsDriveCheckFlgNull() {
            return this.IsNull(this.tableEnvSetting.DriveCheckFlgColumn);
        }

        public void SetDriveCheckFlgNull() {
            this[this.tableEnvSetting.DriveCheckFlgColumn] = Convert.DBNull;
        }

        public bool IsEMailUnExecWarnTermNull() {
            return this.IsNull(this.tableEnvSetting.EMailUnExecWarnTermColumn);
        }

        /// <summary>
        /// Clears the by-name EMailUnExecWarnTerm column. If no such column exists, the lookup
        /// returns null and the assignment fails.
        /// </summary>
        public void SetEMailUnExecWarnTermNull() {
            this[this.tableEnvSetting.EMailUnExecWarnTermColumn] = Convert.DBNull;
        }

        public bool IsSkipUnfinishFlagNull() {
            return this.IsNull(this.tableEnvSetting.SkipUnfinishFlagColumn);
        }

        public void SetSkipUnfinishFlagNull() {
            this[this.tableEnvSetting.SkipUnfinishFlagColumn] = Convert.DBNull;
        }

        public bool IsAutoShutdownFlagNull() {
            return this.IsNull(this.tableEnvSetting.AutoShutdownFlagColumn);
        }

        public void SetAutoShutdownFlagNull() {
            this[this.tableEnvSetting.AutoShutdownFlagColumn] = Convert.DBNull;
        }
    }

    public partial class NetworkSettingRow : DataRow {

        /// <summary>
        /// Typed parent table, cast once when the row is built so the properties can reach its
        /// column fields.
        /// </summary>
        private NetworkSettingDataTable tableNetworkSetting;

        internal NetworkSettingRow(DataRowBuilder rb) : base(rb) {
            this.tableNetworkSetting = ((NetworkSettingDataTable)(this.Table));
        }

        /// <summary>
        /// The getter unboxes to sbyte. DBNull throws StrongTypingException naming SSL and
        /// NetworkSetting.
        /// </summary>
        public sbyte SSL {
            get {
                try {
                    return ((sbyte)(this[this.tableNetworkSetting.SSLColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'SSL\' in table \'NetworkSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableNetworkSetting.SSLColumn] = value;
            }
        }

        public string Host {
            get {
                try {
                    return ((string)(this[this.tableNetworkSetting.HostColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Host\' in table \'NetworkSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableNetworkSetting.HostColumn] = value;
            }
        }

        /// <summary>
        /// Port is read as decimal. A caller needing an int converts it: (int)row.Port for 443m
        /// gives 443.
        /// </summary>
        public decimal Port {
            get {
                try {
                    return ((decimal)(this[this.tableNetworkSetting.PortColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Port\' in table \'NetworkSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableNetworkSetting.PortColumn] = value;
            }
        }

        public sbyte Proxy {
            get {
                try {
                    return ((sbyte)(this[this.tableNetworkSetting.ProxyColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Proxy\' in table \'NetworkSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableNetworkSetting.ProxyColumn] = value;
            }
        }

        public decimal TimeOut {
            get {
                try {
                    return ((decimal)(this[this.tableNetworkSetting.TimeOutColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'TimeOut\' in table \'NetworkSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableNetworkSetting.TimeOutColumn] = value;
            }
        }

        /// <summary>
        /// Retry is read as int, while GUIRetry below is a separate int column. Each must be set on
        /// its own.
        /// </summary>
        public int Retry {
            get {
                try {
                    return ((int)(this[this.tableNetworkSetting.RetryColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Retry\' in table \'NetworkSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableNetworkSetting.RetryColumn] = value;
            }
        }

        public decimal Interval {
            get {
                try {
                    return ((decimal)(this[this.tableNetworkSetting.IntervalColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Interval\' in table \'NetworkSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableNetworkSetting.IntervalColumn] = value;
            }
        }

        public decimal Split {
            get {
                try {
                    return ((decimal)(this[this.tableNetworkSetting.SplitColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Split\' in table \'NetworkSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableNetworkSetting.SplitColumn] = value;
            }
        }

        public bool Encryption {
            get {
                try {
                    return ((bool)(this[this.tableNetworkSetting.EncryptionColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Encryption\' in table \'NetworkSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableNetworkSetting.EncryptionColumn] = value;
            }
        }

        public decimal Commit {
            get {
                try {
                    return ((decimal)(this[this.tableNetworkSetting.CommitColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Commit\' in table \'NetworkSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableNetworkSetting.CommitColumn] = value;
            }
        }

        public int GUIRetry {
            get {
                try {
                    return ((int)(this[this.tableNetworkSetting.GUIRetryColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'GUIRetry\' in table \'NetworkSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableNetworkSetting.GUIRetryColumn] = value;
            }
        }

        public string ProxyUserName {
            get {
                try {
                    return ((string)(this[this.tableNetworkSetting.ProxyUserNameColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ProxyUserName\' in table \'NetworkSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableNetworkSetting.ProxyUserNameColumn] = value;
            }
        }

        public string ProxyPassword {
            get {
                try {
                    return ((string)(this[this.tableNetworkSetting.ProxyPasswordColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ProxyPassword\' in table \'NetworkSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableNetworkSetting.ProxyPasswordColumn] = value;
            }
        }

        /// <summary>
        /// Check this before reading SSL on a row built with NewNetworkSettingRow, where every
        /// column starts as DBNull.
        /// </summary>
        public bool IsSSLNull() {
            return this.IsNull(this.tableNetworkSetting.SSLColumn);
        }

        public void SetSSLNull() {
            this[this.tableNetworkSetting.SSLColumn] = Convert.DBNull;
        }

        public bool IsHostNull() {
            return this.IsNull(this.tableNetworkSetting.HostColumn);
        }

        public void SetHostNull() {
            this[this.tableNetworkSetting.HostColumn] = Convert.DBNull;
        }

        public bool IsPortNull() {
            return this.IsNull(this.tableNetworkSetting.PortColumn);
        }

        public void SetPortNull() {
            this[this.tableNetworkSetting.PortColumn] = Convert.DBNull;
        }

        public bool IsProxyNull() {
            return this.IsNull(this.tableNetworkSetting.ProxyColumn);
        }

        public void SetProxyNull() {
            this[this.tableNetworkSetting.ProxyColumn] = Convert.DBNull;
        }

        public bool IsTimeOutNull() {
            return this.IsNull(this.tableNetworkSetting.TimeOutColumn);
        }

        public void SetTimeOutNull() {
            this[this.tableNetworkSetting.TimeOutColumn] = Convert.DBNull;
        }

        public bool IsRetryNull() {
            return this.IsNull(this.tableNetworkSetting.RetryColumn);
        }

        public void SetRetryNull() {
            this[this.tableNetworkSetting.RetryColumn] = Convert.DBNull;
        }

        public bool IsIntervalNull() {
            return this.IsNull(this.tableNetworkSetting.IntervalColumn);
        }

        public void SetIntervalNull() {
            this[this.tableNetworkSetting.IntervalColumn] = Convert.DBNull;
        }

        public bool IsSplitNull() {
            return this.IsNull(this.tableNetworkSetting.SplitColumn);
        }

        public void SetSplitNull() {
            this[this.tableNetworkSetting.SplitColumn] = Convert.DBNull;
        }

        public bool IsEncryptionNull() {
            return this.IsNull(this.tableNetworkSetting.EncryptionColumn);
        }

        public void SetEncryptionNull() {
            this[this.tableNetworkSetting.EncryptionColumn] = Convert.DBNull;
        }

        public bool IsCommitNull() {
            return this.IsNull(this.tableNetworkSetting.CommitColumn);
        }

        public void SetCommitNull() {
            this[this.tableNetworkSetting.CommitColumn] = Convert.DBNull;
        }

        public bool IsGUIRetryNull() {
            return this.IsNull(this.tableNetworkSetting.GUIRetryColumn);
        }

        public void SetGUIRetryNull() {
            this[this.tableNetworkSetting.GUIRetryColumn] = Convert.DBNull;
        }

        public bool IsProxyUserNameNull() {
            return this.IsNull(this.tableNetworkSetting.ProxyUserNameColumn);
        }

        public void SetProxyUserNameNull() {
            this[this.tableNetworkSetting.ProxyUserNameColumn] = Convert.DBNull;
        }

        public bool IsProxyPasswordNull() {
            return this.IsNull(this.tableNetworkSetting.ProxyPasswordColumn);
        }

        public void SetProxyPasswordNull() {
            this[this.tableNetworkSetting.ProxyPasswordColumn] = Convert.DBNull;
        }
    }

    public partial class FCSettingRow : DataRow {

        /// <summary>
        /// Typed parent table, cached from Table when the row is constructed.
        /// </summary>
        private FCSettingDataTable tableFCSetting;

        internal FCSettingRow(DataRowBuilder rb) : base(rb) {
            this.tableFCSetting = ((FCSettingDataTable)(this.Table));
        }

        /// <summary>
        /// A string accessor. DBNull becomes StrongTypingException, so IsDomainFCNull guards the
        /// read.
        /// </summary>
        public string DomainFC {
            get {
                try {
                    return ((string)(this[this.tableFCSetting.DomainFCColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'DomainFC\' in table \'FCSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableFCSetting.DomainFCColumn] = value;
            }
        }

        public string CollectionFC {
            get {
                try {
                    return ((string)(this[this.tableFCSetting.CollectionFCColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'CollectionFC\' in table \'FCSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableFCSetting.CollectionFCColumn] = value;
            }
        }

        public string DavIdFC {
            get {
                try {
                    return ((string)(this[this.tableFCSetting.DavIdFCColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'DavIdFC\' in table \'FCSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableFCSetting.DavIdFCColumn] = value;
            }
        }

        public string DavPwdFC {
            get {
                try {
                    return ((string)(this[this.tableFCSetting.DavPwdFCColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'DavPwdFC\' in table \'FCSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableFCSetting.DavPwdFCColumn] = value;
            }
        }

        public string ReportURLFC {
            get {
                try {
                    return ((string)(this[this.tableFCSetting.ReportURLFCColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ReportURLFC\' in table \'FCSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableFCSetting.ReportURLFCColumn] = value;
            }
        }

        /// <summary>
        /// The five Is...Null methods let callers test each string column before reading it, since
        /// the getters throw on DBNull.
        /// </summary>
        public bool IsDomainFCNull() {
            return this.IsNull(this.tableFCSetting.DomainFCColumn);
        }

        public void SetDomainFCNull() {
            this[this.tableFCSetting.DomainFCColumn] = Convert.DBNull;
        }

        public bool IsCollectionFCNull() {
            return this.IsNull(this.tableFCSetting.CollectionFCColumn);
        }

        public void SetCollectionFCNull() {
            this[this.tableFCSetting.CollectionFCColumn] = Convert.DBNull;
        }

        public bool IsDavIdFCNull() {
            return this.IsNull(this.tableFCSetting.DavIdFCColumn);
        }

        public void SetDavIdFCNull() {
            this[this.tableFCSetting.DavIdFCColumn] = Convert.DBNull;
        }

        public bool IsDavPwdFCNull() {
            return this.IsNull(this.tableFCSetting.DavPwdFCColumn);
        }

        public void SetDavPwdFCNull() {
            this[this.tableFCSetting.DavPwdFCColumn] = Convert.DBNull;
        }

        public bool IsReportURLFCNull() {
            return this.IsNull(this.tableFCSetting.ReportURLFCColumn);
        }

        public void SetReportURLFCNull() {
            this[this.tableFCSetting.ReportURLFCColumn] = Convert.DBNull;
        }
    }

    public partial class MJSDBSettingRow : DataRow {

        /// <summary>
        /// Typed parent table, taken from Table at construction.
        /// </summary>
        private MJSDBSettingDataTable tableMJSDBSetting;

        internal MJSDBSettingRow(DataRowBuilder rb) : base(rb) {
            this.tableMJSDBSetting = ((MJSDBSettingDataTable)(this.Table));
        }

        /// <summary>
        /// bool accessor for the only column. DBNull throws StrongTypingException rather than
        /// reading as false.
        /// </summary>
        public bool AutoAdd {
            get {
                try {
                    return ((bool)(this[this.tableMJSDBSetting.AutoAddColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'AutoAdd\' in table \'MJSDBSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableMJSDBSetting.AutoAddColumn] = value;
            }
        }

        /// <summary>
        /// Returns true for a row from NewMJSDBSettingRow until AutoAdd is set.
        /// </summary>
        public bool IsAutoAddNull() {
            return this.IsNull(this.tableMJSDBSetting.AutoAddColumn);
        }

        public void SetAutoAddNull() {
            this[this.tableMJSDBSetting.AutoAddColumn] = Convert.DBNull;
        }
    }

    public partial class FilterSettingRow : DataRow {

        /// <summary>
        /// Typed parent table, cached for column access.
        /// </summary>
        private FilterSettingDataTable tableFilterSetting;

        internal FilterSettingRow(DataRowBuilder rb) : base(rb) {
            this.tableFilterSetting = ((FilterSettingDataTable)(this.Table));
        }

        /// <summary>
        /// No try/catch here. ID refuses DBNull and gets its value from AutoIncrement, so no DBNull
        /// handling is needed.
        /// </summary>
        public int ID {
            get {
                return ((int)(this[this.tableFilterSetting.IDColumn]));
            }
            // Setting ID by hand to another row's value makes the unique constraint throw
            // ConstraintException.
            set {
                this[this.tableFilterSetting.IDColumn] = value;
            }
        }

        public string Filter {
            get {
                try {
                    return ((string)(this[this.tableFilterSetting.FilterColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Filter\' in table \'FilterSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableFilterSetting.FilterColumn] = value;
            }
        }

        public bool Check {
            get {
                try {
                    return ((bool)(this[this.tableFilterSetting.CheckColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Check\' in table \'FilterSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableFilterSetting.CheckColumn] = value;
            }
        }

        public int Mode {
            get {
                try {
                    return ((int)(this[this.tableFilterSetting.ModeColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Mode\' in table \'FilterSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableFilterSetting.ModeColumn] = value;
            }
        }

        public int Type {
            get {
                try {
                    return ((int)(this[this.tableFilterSetting.TypeColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Type\' in table \'FilterSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableFilterSetting.TypeColumn] = value;
            }
        }

        /// <summary>
        /// Unlike the other properties, Comment returns null for DBNull instead of throwing, so
        /// callers can read it without checking IsCommentNull.
        /// </summary>
        public string Comment {
            get {
                if (this.IsCommentNull()) {
                    return null;
                }
                else {
                    return ((string)(this[this.tableFilterSetting.CommentColumn]));
                }
            }
            // Assigning a string stores it. SetCommentNull stores DBNull, which the getter then
            // returns as null.
            set {
                this[this.tableFilterSetting.CommentColumn] = value;
            }
        }

        /// <summary>
        /// Filter, Check, Mode and Type still throw on DBNull, so these Is...Null methods are
        /// needed before reading them.
        /// </summary>
        public bool IsFilterNull() {
            return this.IsNull(this.tableFilterSetting.FilterColumn);
        }

        public void SetFilterNull() {
            this[this.tableFilterSetting.FilterColumn] = Convert.DBNull;
        }

        public bool IsCheckNull() {
            return this.IsNull(this.tableFilterSetting.CheckColumn);
        }

        public void SetCheckNull() {
            this[this.tableFilterSetting.CheckColumn] = Convert.DBNull;
        }

        public bool IsModeNull() {
            return this.IsNull(this.tableFilterSetting.ModeColumn);
        }

        public void SetModeNull() {
            this[this.tableFilterSetting.ModeColumn] = Convert.DBNull;
        }

        public bool IsTypeNull() {
            return this.IsNull(this.tableFilterSetting.TypeColumn);
        }

        public void SetTypeNull() {
            this[this.tableFilterSetting.TypeColumn] = Convert.DBNull;
        }

        public bool IsCommentNull() {
            return this.IsNull(this.tableFilterSetting.CommentColumn);
        }

        public void SetCommentNull() {
            this[this.tableFilterSetting.CommentColumn] = Convert.DBNull;
        }
    }

    public partial class DirectorySettingRow : DataRow {

        /// <summary>
        /// Typed parent table, cached when the row is built.
        /// </summary>
        private DirectorySettingDataTable tableDirectorySetting;

        internal DirectorySettingRow(DataRowBuilder rb) : base(rb) {
            this.tableDirectorySetting = ((DirectorySettingDataTable)(this.Table));
        }

        /// <summary>
        /// String accessor for the path. DBNull throws StrongTypingException, so IsBackupPathNull
        /// guards the read.
        /// </summary>
        public string BackupPath {
            get {
                try {
                    return ((string)(this[this.tableDirectorySetting.BackupPathColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'BackupPath\' in table \'DirectorySetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableDirectorySetting.BackupPathColumn] = value;
            }
        }

        public bool IsBackupPathNull() {
            return this.IsNull(this.tableDirectorySetting.BackupPathColumn);
        }

        public void SetBackupPathNull() {
            this[this.tableDirectorySetting.BackupPathColumn] = Convert.DBNull;
        }
    }

    public partial class ScheduleSettingRow : DataRow {

        /// <summary>
        /// Typed parent table, cached from Table at construction.
        /// </summary>
        private ScheduleSettingDataTable tableScheduleSetting;

        internal ScheduleSettingRow(DataRowBuilder rb) : base(rb) {
            this.tableScheduleSetting = ((ScheduleSettingDataTable)(this.Table));
        }

        /// <summary>
        /// Read without a try/catch, because ID refuses DBNull and is filled by AutoIncrement in
        /// NewRow.
        /// </summary>
        public int ID {
            get {
                return ((int)(this[this.tableScheduleSetting.IDColumn]));
            }
            set {
                this[this.tableScheduleSetting.IDColumn] = value;
            }
        }

        public DateTime ExecTime {
            get {
                try {
                    return ((DateTime)(this[this.tableScheduleSetting.ExecTimeColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ExecTime\' in table \'ScheduleSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableScheduleSetting.ExecTimeColumn] = value;
            }
        }

        /// <summary>
        /// ExecType is read as sbyte. Comparing it with ScheduleExecType values needs a cast in one
        /// direction or the other.
        /// </summary>
        public sbyte ExecType {
            get {
                try {
                    return ((sbyte)(this[this.tableScheduleSetting.ExecTypeColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ExecType\' in table \'ScheduleSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableScheduleSetting.ExecTypeColumn] = value;
            }
        }

        public sbyte ExecSeparate {
            get {
                try {
                    return ((sbyte)(this[this.tableScheduleSetting.ExecSeparateColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ExecSeparate\' in table \'ScheduleSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableScheduleSetting.ExecSeparateColumn] = value;
            }
        }

        public decimal ExecSepValue {
            get {
                try {
                    return ((decimal)(this[this.tableScheduleSetting.ExecSepValueColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ExecSepValue\' in table \'ScheduleSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableScheduleSetting.ExecSepValueColumn] = value;
            }
        }

        public DateTime ExecDay {
            get {
                try {
                    return ((DateTime)(this[this.tableScheduleSetting.ExecDayColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ExecDay\' in table \'ScheduleSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableScheduleSetting.ExecDayColumn] = value;
            }
        }

        public int ExecWeek {
            get {
                try {
                    return ((int)(this[this.tableScheduleSetting.ExecWeekColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ExecWeek\' in table \'ScheduleSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableScheduleSetting.ExecWeekColumn] = value;
            }
        }

        public int ExecMonth {
            get {
                try {
                    return ((int)(this[this.tableScheduleSetting.ExecMonthColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ExecMonth\' in table \'ScheduleSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableScheduleSetting.ExecMonthColumn] = value;
            }
        }

        /// <summary>
        /// Unlike FilterSettingRow.Comment, this Comment throws StrongTypingException on DBNull
        /// instead of returning null.
        /// </summary>
        public string Comment {
            get {
                try {
                    return ((string)(this[this.tableScheduleSetting.CommentColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Comment\' in table \'ScheduleSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableScheduleSetting.CommentColumn] = value;
            }
        }

        public DateTime ExecDate {
            get {
                try {
                    return ((DateTime)(this[this.tableScheduleSetting.ExecDateColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ExecDate\' in table \'ScheduleSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableScheduleSetting.ExecDateColumn] = value;
            }
        }

        public DateTime LastExecTime {
            get {
                try {
                    return ((DateTime)(this[this.tableScheduleSetting.LastExecTimeColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'LastExecTime\' in table \'ScheduleSetting\' is DBNull.", e);
                }
            }
            set {
                this[this.tableScheduleSetting.LastExecTimeColumn] = value;
            }
        }

        /// <summary>
        /// The DateTime columns start as DBNull in a new row. Test them with these methods before
        /// reading ExecTime, ExecDay, ExecDate or LastExecTime.
        /// </summary>
        public bool IsExecTimeNull() {
            return this.IsNull(this.tableScheduleSetting.ExecTimeColumn);
        }

        public void SetExecTimeNull() {
            this[this.tableScheduleSetting.ExecTimeColumn] = Convert.DBNull;
        }

        public bool IsExecTypeNull() {
            return this.IsNull(this.tableScheduleSetting.ExecTypeColumn);
        }

        public void SetExecTypeNull() {
            this[this.tableScheduleSetting.ExecTypeColumn] = Convert.DBNull;
        }

        public bool IsExecSeparateNull() {
            return this.IsNull(this.tableScheduleSetting.ExecSeparateColumn);
        }

        public void SetExecSeparateNull() {
            this[this.tableScheduleSetting.ExecSeparateColumn] = Convert.DBNull;
        }

        public bool IsExecSepValueNull() {
            return this.IsNull(this.tableScheduleSetting.ExecSepValueColumn);
        }

        public void SetExecSepValueNull() {
            this[this.tableScheduleSetting.ExecSepValueColumn] = Convert.DBNull;
        }

        public bool IsExecDayNull() {
            return this.IsNull(this.tableScheduleSetting.ExecDayColumn);
        }

        public void SetExecDayNull() {
            this[this.tableScheduleSetting.ExecDayColumn] = Convert.DBNull;
        }

        public bool IsExecWeekNull() {
            return this.IsNull(this.tableScheduleSetting.ExecWeekColumn);
        }

        public void SetExecWeekNull() {
            this[this.tableScheduleSetting.ExecWeekColumn] = Convert.DBNull;
        }

        public bool IsExecMonthNull() {
            return this.IsNull(this.tableScheduleSetting.ExecMonthColumn);
        }

        public void SetExecMonthNull() {
            this[this.tableScheduleSetting.ExecMonthColumn] = Convert.DBNull;
        }

        public bool IsCommentNull() {
            return this.IsNull(this.tableScheduleSetting.CommentColumn);
        }

        public void SetCommentNull() {
            this[this.tableScheduleSetting.CommentColumn] = Convert.DBNull;
        }

        public bool IsExecDateNull() {
            return this.IsNull(this.tableScheduleSetting.ExecDateColumn);
        }

        public void SetExecDateNull() {
            this[this.tableScheduleSetting.ExecDateColumn] = Convert.DBNull;
        }

        public bool IsLastExecTimeNull() {
            return this.IsNull(this.tableScheduleSetting.LastExecTimeColumn);
        }

        public void SetLastExecTimeNull() {
            this[this.tableScheduleSetting.LastExecTimeColumn] = Convert.DBNull;
        }
    }

    public partial class PRIDAZOInstalledRow : DataRow {

        /// <summary>
        /// Typed parent table, cached when the row is constructed.
        /// </summary>
        private PRIDAZOInstalledDataTable tablePRIDAZOInstalled;

        internal PRIDAZOInstalledRow(DataRowBuilder rb) : base(rb) {
            this.tablePRIDAZOInstalled = ((PRIDAZOInstalledDataTable)(this.Table));
        }

        /// <summary>
        /// Read without DBNull handling, since the ID column refuses DBNull and is
        /// auto-incremented.
        /// </summary>
        public int ID {
            get {
                return ((int)(this[this.tablePRIDAZOInstalled.IDColumn]));
            }
            set {
                this[this.tablePRIDAZOInstalled.IDColumn] = value;
            }
        }

        public string ApplicationName {
            get {
                try {
                    return ((string)(this[this.tablePRIDAZOInstalled.ApplicationNameColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'ApplicationName\' in table \'PRIDAZOInstalled\' is DBNull.", e);
                }
            }
            set {
                this[this.tablePRIDAZOInstalled.ApplicationNameColumn] = value;
            }
        }

        public string InstallPath {
            get {
                try {
                    return ((string)(this[this.tablePRIDAZOInstalled.InstallPathColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'InstallPath\' in table \'PRIDAZOInstalled\' is DBNull.", e);
                }
            }
            set {
                this[this.tablePRIDAZOInstalled.InstallPathColumn] = value;
            }
        }

        /// <summary>
        /// Enabled is read as bool. An unset value throws StrongTypingException rather than reading
        /// as false.
        /// </summary>
        public bool Enabled {
            get {
                try {
                    return ((bool)(this[this.tablePRIDAZOInstalled.EnabledColumn]));
                }
                catch (InvalidCastException e) {
                    throw new StrongTypingException("The value for column \'Enabled\' in table \'PRIDAZOInstalled\' is DBNull.", e);
                }
            }
            set {
                this[this.tablePRIDAZOInstalled.EnabledColumn] = value;
            }
        }

        /// <summary>
        /// Tests ApplicationName for DBNull, which is its state when AddPRIDAZOInstalledRow was
        /// given null.
        /// </summary>
        public bool IsApplicationNameNull() {
            return this.IsNull(this.tablePRIDAZOInstalled.ApplicationNameColumn);
        }

        public void SetApplicationNameNull() {
            this[this.tablePRIDAZOInstalled.ApplicationNameColumn] = Convert.DBNull;
        }

        public bool IsInstallPathNull() {
            return this.IsNull(this.tablePRIDAZOInstalled.InstallPathColumn);
        }

        public void SetInstallPathNull() {
            this[this.tablePRIDAZOInstalled.InstallPathColumn] = Convert.DBNull;
        }

        public bool IsEnabledNull() {
            return this.IsNull(this.tablePRIDAZOInstalled.EnabledColumn);
        }

        public void SetEnabledNull() {
            this[this.tablePRIDAZOInstalled.EnabledColumn] = Convert.DBNull;
        }
    }

    /// <summary>
    /// Event data for EnvSetting row events: the typed row and its DataRowAction, both fixed at
    /// construction and read-only afterwards.
    /// </summary>
    public class EnvSettingRowChangeEvent : EventArgs {

        private EnvSettingRow eventRow;

        private DataRowAction eventAction;

        public EnvSettingRowChangeEvent(EnvSettingRow row, DataRowAction action) {
            this.eventRow = row;
            this.eventAction = action;
        }

        public EnvSettingRow Row {
            get {
                return this.eventRow;
            }
        }

        public DataRowAction Action {
            get {
                return this.eventAction;
            }
        }
    }

    /// <summary>
    /// Built by the NetworkSetting OnRow... overrides from e.Row and e.Action. Row is the same
    /// object that is in the table.
    /// </summary>
    public class NetworkSettingRowChangeEvent : EventArgs {

        private NetworkSettingRow eventRow;

        private DataRowAction eventAction;

        public NetworkSettingRowChangeEvent(NetworkSettingRow row, DataRowAction action) {
            this.eventRow = row;
            this.eventAction = action;
        }

        public NetworkSettingRow Row {
            get {
                return this.eventRow;
            }
        }

        public DataRowAction Action {
            get {
                return this.eventAction;
            }
        }
    }

    /// <summary>
    /// Carries an FCSettingRow and the action that the FCSetting events report.
    /// </summary>
    public class FCSettingRowChangeEvent : EventArgs {

        private FCSettingRow eventRow;

        private DataRowAction eventAction;

        public FCSettingRowChangeEvent(FCSettingRow row, DataRowAction action) {
            this.eventRow = row;
            this.eventAction = action;
        }

        public FCSettingRow Row {
            get {
                return this.eventRow;
            }
        }

        public DataRowAction Action {
            get {
                return this.eventAction;
            }
        }
    }

    /// <summary>
    /// Carries the MJSDBSettingRow and action for the four MJSDBSetting events.
    /// </summary>
    public class MJSDBSettingRowChangeEvent : EventArgs {

        private MJSDBSettingRow eventRow;

        private DataRowAction eventAction;

        public MJSDBSettingRowChangeEvent(MJSDBSettingRow row, DataRowAction action) {
            this.eventRow = row;
            this.eventAction = action;
        }

        public MJSDBSettingRow Row {
            get {
                return this.eventRow;
            }
        }

        public DataRowAction Action {
            get {
                return this.eventAction;
            }
        }
    }

    /// <summary>
    /// FilterSetting event data. In Deleted events, the Row's current values can't be read.
    /// </summary>
    public class FilterSettingRowChangeEvent : EventArgs {

        private FilterSettingRow eventRow;

        private DataRowAction eventAction;

        public FilterSettingRowChangeEvent(FilterSettingRow row, DataRowAction action) {
            this.eventRow = row;
            this.eventAction = action;
        }

        public FilterSettingRow Row {
            get {
                return this.eventRow;
            }
        }

        public DataRowAction Action {
            get {
                return this.eventAction;
            }
        }
    }

    /// <summary>
    /// Carries the DirectorySettingRow and the DataRowAction for DirectorySetting events.
    /// </summary>
    public class DirectorySettingRowChangeEvent : EventArgs {

        private DirectorySettingRow eventRow;

        private DataRowAction eventAction;

        public DirectorySettingRowChangeEvent(DirectorySettingRow row, DataRowAction action) {
            this.eventRow = row;
            this.eventAction = action;
        }

        public DirectorySettingRow Row {
            get {
                return this.eventRow;
            }
        }

        public DataRowAction Action {
            get {
                return this.eventAction;
            }
        }
    }

    /// <summary>
    /// ScheduleSetting event data: the typed row and the action, read-only after construction.
    /// </summary>
    public class ScheduleSettingRowChangeEvent : EventArgs {

        private ScheduleSettingRow eventRow;

        private DataRowAction eventAction;

        public ScheduleSettingRowChangeEvent(ScheduleSettingRow row, DataRowAction action) {
            this.eventRow = row;
            this.eventAction = action;
        }

        public ScheduleSettingRow Row {
            get {
                return this.eventRow;
            }
        }

        public DataRowAction Action {
            get {
                return this.eventAction;
            }
        }
    }

    /// <summary>
    /// Carries the PRIDAZOInstalledRow and action for the four PRIDAZOInstalled events.
    /// </summary>
    public class PRIDAZOInstalledRowChangeEvent : EventArgs {

        private PRIDAZOInstalledRow eventRow;

        private DataRowAction eventAction;

        public PRIDAZOInstalledRowChangeEvent(PRIDAZOInstalledRow row, DataRowAction action) {
            this.eventRow = row;
            this.eventAction = action;
        }

        public PRIDAZOInstalledRow Row {
            get {
                return this.eventRow;
            }
        }

        public DataRowAction Action {
            get {
                return this.eventAction;
            }
        }
    }
}
}
