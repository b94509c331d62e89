namespace EZContactBook
{
	public partial class frmMain
	{
        public static System.Collections.Generic.SortedList<string, int> groups = new System.Collections.Generic.SortedList<string, int>();
        public static System.Collections.Generic.SortedList<string, int> groupsUpper = new System.Collections.Generic.SortedList<string, int>();
        public static VCLClasses.TStringList slGroups = new VCLClasses.TStringList();
        public static UUtils u = new UUtils();
        public static System.Collections.Generic.Dictionary<string, string> FieldMap = new System.Collections.Generic.Dictionary<string, string>();
        public static string AvailableColumns = "";
        public static string DefaultColumns = "";
        public static VCLClasses.TStringList slNotLinkedTargetFields = new VCLClasses.TStringList();
        public static VCLClasses.TStringList slImportMap = new VCLClasses.TStringList();
        public static VCLClasses.TStringList slNotLinkedSourceFields = new VCLClasses.TStringList();
        public static VCLClasses.TStringList slPhones = new VCLClasses.TStringList();
	}
}
