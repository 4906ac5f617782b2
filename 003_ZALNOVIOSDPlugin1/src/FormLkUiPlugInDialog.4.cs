using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections;  // for ArrayList
using System.IO;           // for Check for Conf File
using System.Xml; // for XML parsing
using System.Runtime.InteropServices;

using EIBA.Interop.EtecDOM;     // import Product Database & DeviceParameters
using EIBA.Interop.EtecFwk;     // import Logging
using TSBaseTypes;               // TSBaseTypes
using ZALNOVIO.SRF50Plugin0;     // LkPanelPosition, LkCharSet

namespace ZALNOVIO.SDPlugin1
{
    public partial class FormLkUiPlugInDialog : System.Windows.Forms.Form
    {
        #region "Variablendeklaration"
        private System.Windows.Forms.TreeView treeViewParameter;
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TreeNode SelectedNode = null;      // aktuell selektierter Knoten    
        private System.Windows.Forms.TreeNode m_rootNode = null;        // Root bei ResetButton

        private IUIParameter m_UIRootPara = null;                // UIRootParameter für Reset

        private string sDeviceName;

        private bool fComboBoxLeaveActive = false;    // wenn true, dann ist Leave-Routine in comboxbox active

        private bool m_fPicBoxWorkaround = false;     // wenn true, dann wird die Picturebox bei abweichender DPI korrigiert

        private ArrayList m_alBufferDeviceParameter = new ArrayList();   // Buffer für DeviceParameter
        private ArrayList m_alBufferDeviceObjects = new ArrayList();     // Buffer für Device Objekte

        private System.Windows.Forms.Panel panelTree;
        private System.Windows.Forms.Panel panelRightArea;
        private System.Windows.Forms.Panel panelHelp;
        private System.Windows.Forms.Panel panelParameters;
        private System.Windows.Forms.Panel panelNames;
        private System.Windows.Forms.Panel panelValues;
        private System.Windows.Forms.Splitter splitterHelp;
        private System.Windows.Forms.ImageList imageListNodes;
        private System.Windows.Forms.Label labelNoParameter;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.RichTextBox richTextBoxHelp;
        private System.Windows.Forms.ProgressBar progressBarPara;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.Button buttonStandard;
        private System.Windows.Forms.Splitter splitterTree;

        public IDevice _theDevice;              // Zeiger auf aktuelle Device
        public LogSourceClass log;              // Logdatei-Klasse

        private LkUiPluginParameter lkUiPluginParameter;    // Instanz der Plugin-Parameter

        private int nMaxImageIndex;              // 1 kleiner als Anzahl der eingeladenen Bitmaps

        private bool m_fTableBefore;                    // true, wenn Tabelle existiert

        private FormStart formStart;                    // Startscreen

        private int m_nHelpFileVerschachtelungstiefe;   // Verschachtelungstiefe für Hilfesuche im Helpfile

        private string m_sHelpIdentifier;               // Char, welcher im helpfile vor Parameternamen stehen muß

        private string m_sHelpFile;                     // Name/Pfad des Helpfile                        
        private string m_sConfFile;                     // Name der Konfigdatei

        private bool m_fShowHelpIndex;                     // wenn true, dann Helpindex wird im Hilfetext angezeigt
        private bool m_fCountDatabase;                     // wenn true, dann count Database wird zur Kontrolle ausgeführt
        private bool m_fCheckDatabase;                     // wenn true, dann check Database wird zur Kontrolle ausgeführt
        private bool m_fMakeXmlDump;                       // wenn true, dann Xml Ausgabe
        private string m_sDefaultLCID;                    // Defaultsprachid der Hilfe wenn Update der Parameter

        private string m_sBaseName;                     // Basedllname, für Helpfilename

        private string m_sFont;                         // aktueller Font im Textfenster
        private int m_nFontSize;                        // aktuelle Fontsize im Textfenster

        private LkCharSet m_eCharSet;                   // aktueller Charset im Textfenster

        public  bool m_fShowParamIDs;                      // wenn true, dann Parameter Unique-ID in Namensangabe

		private FormLDC formLDC;                        // Form für Laden der systemtexte mit LDC

        #endregion

        #region "Konstruktor"

        public FormLkUiPlugInDialog()
        {
            #region "Log-Start"

            // Log Start

            string thisAssemblyFileName = this.GetType().Assembly.Location;

            bool bLogStart = true;
            if (bLogStart)
            {
                FileVersionInfo FileVers = FileVersionInfo.GetVersionInfo(thisAssemblyFileName);
                string sFileDesc = FileVers.ProductName;

                log = new LogSourceClass();
                log.Source = "   " + sFileDesc;
                Log_Info("Log gestartet");
                Log_Info("Plugin gestartet");
            }
            #endregion
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            Log_Info("Konstruktor FormLkUiPlugInDialog");

			Log_Info("Starte InitializeComponent()");
            InitializeComponent();
			Log_Info("InitializeComponent() beendet");

			Log_Info("Starte Konstruktor für LkUiPluginParameter");
            lkUiPluginParameter = new LkUiPluginParameter(this);
			Log_Info("zurück aus Konstruktor für LkUiPluginParameter");

			Log_Info("Starte Konstruktor für FormStart");
            formStart = new FormStart(this);
			Log_Info("zurück aus Konstruktor für FormStart");

            labelNoParameter.Hide();

            this.splitterHelp.MinSize = panelButtons.Height + 10;  // Time for text box

            m_nHelpFileVerschachtelungstiefe = 3;      // Std, wird durch Datenbankeinstellung

            m_sHelpIdentifier = "#id";                  // Std, wird durch Datenbankeinstellung
            m_sDefaultLCID= "1031";                     // Std, wird durch Defaultlanguageeinstellung

            m_fCountDatabase = false;
            m_fCheckDatabase = false;
            m_fMakeXmlDump = false;
            m_fShowHelpIndex = false;

            m_eCharSet = LkCharSet.cpUnknown;
            m_sFont = "Jung";
            m_nFontSize = 12;

            m_fShowParamIDs = false;

            m_sConfFile = Path.ChangeExtension(thisAssemblyFileName,".conf");

            if (!File.Exists(m_sConfFile))   // Conf File ist noch nicht angelegt
            {
                // Zu testende Punkte = HelpIndex, CountDatabase, CheckDatabase

                XmlDocument mydoc = new XmlDocument();                  // New XML File

                XmlNode xxNode = mydoc.CreateXmlDeclaration("1.0", "UTF-8",null );

                mydoc.AppendChild(xxNode);

                XmlNode optionsNode = mydoc.CreateElement("Option");

                mydoc.AppendChild(optionsNode);

                XmlNode childNode;
                XmlAttribute attr;

                childNode = mydoc.CreateElement("HelpIndex");
                attr = mydoc.CreateAttribute("id");
                attr.Value = Convert.ToString(false);
                childNode.Attributes.Append(attr);
                optionsNode.AppendChild(childNode);

                childNode = mydoc.CreateElement("ShowCreateHelpButton");
                attr = mydoc.CreateAttribute("id");
                attr.Value = Convert.ToString(false);
                childNode.Attributes.Append(attr);
                optionsNode.AppendChild(childNode);

                childNode = mydoc.CreateElement("DefaultHelpLanguageLCID");
                attr = mydoc.CreateAttribute("id");
                attr.Value = m_sDefaultLCID;
                childNode.Attributes.Append(attr);
                optionsNode.AppendChild(childNode);

                childNode = mydoc.CreateElement("HelpIdNestingLevel");
                attr = mydoc.CreateAttribute("id");
                attr.Value = m_nHelpFileVerschachtelungstiefe.ToString();
                childNode.Attributes.Append(attr);
                optionsNode.AppendChild(childNode);

                childNode = mydoc.CreateElement("CountDatabase");
                attr = mydoc.CreateAttribute("id");
                attr.Value = Convert.ToString(m_fCountDatabase);
                childNode.Attributes.Append(attr);
                optionsNode.AppendChild(childNode);

                childNode = mydoc.CreateElement("CheckDatabase");
                attr = mydoc.CreateAttribute("id");
                attr.Value = Convert.ToString(m_fCheckDatabase);
                childNode.Attributes.Append(attr);
                optionsNode.AppendChild(childNode);

                childNode = mydoc.CreateElement("MakeXmlDump");
                attr = mydoc.CreateAttribute("id");
                attr.Value = Convert.ToString(m_fMakeXmlDump);
                childNode.Attributes.Append(attr);
                optionsNode.AppendChild(childNode);

                m_sBaseName = Path.GetDirectoryName(thisAssemblyFileName)+"\\SDPlugin1.dll";
                childNode = mydoc.CreateElement("BaseName");
                attr = mydoc.CreateAttribute("id");
                attr.Value = Convert.ToString(Path.GetFileName(m_sBaseName));
                childNode.Attributes.Append(attr);
                optionsNode.AppendChild(childNode);

                childNode = mydoc.CreateElement("ShowParamIDs");
                attr = mydoc.CreateAttribute("id");
                attr.Value = Convert.ToString(false);
                childNode.Attributes.Append(attr);
                optionsNode.AppendChild(childNode);

                try
				{
                    mydoc.Save(m_sConfFile);
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message,m_sConfFile, MessageBoxButtons.OK,MessageBoxIcon.Warning);
                }

            }
            else    // Conf File existiert und muß geprüft werden
            {
                try
                {
                    XmlDocument mydoc = new XmlDocument();
                    mydoc.XmlResolver = null;

                    mydoc.Load(m_sConfFile);

                    XmlNodeList elemList;

                    elemList = mydoc.GetElementsByTagName("HelpIndex");
                    if (elemList.Count > 0)
                        m_fShowHelpIndex = Convert.ToBoolean(elemList.Item(0).Attributes.Item(0).Value);


                    elemList = mydoc.GetElementsByTagName("ShowCreateHelpButton");
                    if (elemList.Count > 0)
                    {
                        bool fValue = Convert.ToBoolean(elemList.Item(0).Attributes.Item(0).Value);
                        this.buttonStandard.Visible = fValue;
                    }

                    elemList = mydoc.GetElementsByTagName("DefaultHelpLanguageLCID");
                    if (elemList.Count > 0)
                        m_sDefaultLCID = elemList.Item(0).Attributes.Item(0).Value;

                    elemList = mydoc.GetElementsByTagName("HelpIdNestingLevel");
                    if (elemList.Count > 0)
                        m_nHelpFileVerschachtelungstiefe = Convert.ToInt32(elemList.Item(0).Attributes.Item(0).Value);

                    elemList = mydoc.GetElementsByTagName("CountDatabase");
                    if (elemList.Count > 0)
                        m_fCountDatabase = Convert.ToBoolean(elemList.Item(0).Attributes.Item(0).Value);

                    elemList = mydoc.GetElementsByTagName("CheckDatabase");
                    if (elemList.Count > 0)
                        m_fCheckDatabase = Convert.ToBoolean(elemList.Item(0).Attributes.Item(0).Value);

                    elemList = mydoc.GetElementsByTagName("MakeXmlDump");
                    if (elemList.Count > 0)
                        m_fMakeXmlDump = Convert.ToBoolean(elemList.Item(0).Attributes.Item(0).Value);

                    elemList = mydoc.GetElementsByTagName("BaseName");
                    if (elemList.Count > 0)
                        m_sBaseName = Path.GetDirectoryName(thisAssemblyFileName)+"\\"+Convert.ToString(elemList.Item(0).Attributes.Item(0).Value);
                    else
                        m_sBaseName = Path.GetDirectoryName(thisAssemblyFileName) + "\\SDPlugin1.dll";


                    elemList = mydoc.GetElementsByTagName("ShowParamIDs");
                    if (elemList.Count > 0)
                        m_fShowParamIDs = Convert.ToBoolean(elemList.Item(0).Attributes.Item(0).Value);

                } // try
                catch(Exception e)
				{
                    MessageBox.Show(e.Message,m_sConfFile, MessageBoxButtons.OK,MessageBoxIcon.Warning);
                }
            } // else

            Localise localizeHelp = new LocaliseClass();
            uint nLCID;
            localizeHelp.GetDefaultLCID(out nLCID);

            m_sHelpFile = Path.GetDirectoryName(m_sBaseName) + "\\" + Path.GetFileNameWithoutExtension(m_sBaseName) + "_" + nLCID.ToString() + ".rtf";

            if (!File.Exists(m_sHelpFile))
                 m_sHelpFile = Path.GetDirectoryName(m_sBaseName) + "\\" + Path.GetFileNameWithoutExtension(m_sBaseName) + "_" + m_sDefaultLCID + ".rtf";

			Log_Info("Starte Konstruktor für FormLDC");
			formLDC = new FormLDC(this);
			Log_Info("zurück aus Konstruktor für FormLDC");

            Log_Info("Konstruktor FormLkUiPlugInDialog");
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }
		#endregion

        #region "Baue Datenverzeichnisse auf"

        private IDeviceParameter GetDeviceParameterFromKey(string _sKey, IDeviceParameters _DeviceParameters)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start::" + _sKey);
#endif
            IDeviceParameter iDeviceParameter = null;

            int nFoundKey = m_alBufferDeviceParameter.BinarySearch(_sKey, new LkUiDeviceParameterCompare());

            if (!(nFoundKey < 0))
            {
                iDeviceParameter = ((LkUiDeviceParameter)m_alBufferDeviceParameter[nFoundKey]).m_DeviceParameter;
            }
            else     // nicht vorhanden
            {
                Log_Info("Add DeviceParameter to ArrayList");
                iDeviceParameter = (IDeviceParameter)_DeviceParameters.GetObject(_sKey);
                LkUiDeviceParameter lkuiDevPara = new LkUiDeviceParameter(_sKey, iDeviceParameter);
                m_alBufferDeviceParameter.Add(lkuiDevPara);
                m_alBufferDeviceParameter.Sort(new LkUiDeviceParameterSort());
            }

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return iDeviceParameter;
        }

        private IDeviceCommunicationObject GetConnectedDeviceObjectFromKey(string _sKey, IDeviceCommunicationObjects _DeviceOjects)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start::" + _sKey);
#endif
            IDeviceCommunicationObject iDeviceObject = null;

            int nFoundKey = m_alBufferDeviceObjects.BinarySearch(_sKey, new LkUiDeviceObjectCompare());

            if (!(nFoundKey < 0))
            {
                iDeviceObject = ((LkUiDeviceObject)m_alBufferDeviceObjects[nFoundKey]).m_DeviceObject;

                if ((iDeviceObject.Associations.Count) < 1)     // falls niemand am Objekt verbunden ist
                    iDeviceObject = null;
            }

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return iDeviceObject;
        }

        private void GetHierarchiePath(IUIParameter _uiParameter, ArrayList _alHierarchie)
        {
            // getParent

            IUIParameter iParentPara = _uiParameter.ParentParameter;

            // gibt es einen Parent

            if (iParentPara != null)
            {
                // gefunden -> in diese Schleife springen

                GetHierarchiePath(iParentPara, _alHierarchie);
            }

            _alHierarchie.Add(_uiParameter.Name);
        }

        private void SetHierchiePathToStructure(ref LkUiDeviceParameter _lkuiPara, int _nVerschachtelungtiefe)
        {
            ArrayList al = new ArrayList();
            IUIParameter uiPara = _lkuiPara.m_DeviceParameter.Parameter;

            _lkuiPara.m_nDon = uiPara.DisplayOrder;
            _lkuiPara.m_sName = uiPara.Name;
            _lkuiPara.m_sHierachiePath = "";
            _lkuiPara.m_sHelpPathId = "";

            al.Clear();
            GetHierarchiePath(uiPara, al);

            int i = 0;

            foreach (string s in al)
            {
                if (i < _nVerschachtelungtiefe)
                {
                    _lkuiPara.m_sHierachiePath += "\\" + s;
                }

                i++;
            }

            _lkuiPara.m_sHelpPathId = m_sHelpIdentifier + _lkuiPara.m_sHierachiePath + "\\" + _lkuiPara.m_nDon.ToString();

        }

        private string GetHierchiePathIdFromStructure(string _sPath)
        {
            string sHelpPathId = "???";
            int nIndex = m_alBufferDeviceParameter.BinarySearch(_sPath, new LkUiDeviceParameterCompare());

            if (!(nIndex < 0))
            {
                LkUiDeviceParameter lkuiPara = (LkUiDeviceParameter)m_alBufferDeviceParameter[nIndex];

                // falls diese Struktur der Funktion noch unbekannt ist (letzter Aufruf von CreateHelp)
                if (String.Compare(lkuiPara.m_sHelpPathId, "", true) == 0)
                {
                    SetHierchiePathToStructure(ref lkuiPara, (m_nHelpFileVerschachtelungstiefe));
                    sHelpPathId = lkuiPara.m_sHelpPathId;
                }
                else
                {
                    sHelpPathId = lkuiPara.m_sHelpPathId;
                }
            }

            return sHelpPathId;
        }

        #endregion
        #region "Build Treestructur"

        private bool BuildTree(IUIParameter _UIStartPara, System.Windows.Forms.TreeNode _startNode, UIParameters _UIParams, int _nAnzEbenen)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            if (_nAnzEbenen <= 0)
            {
                if (((LkUiTagDataNode)_startNode.Tag)._fExamined == false)
                {

                    _startNode.Nodes.Add("DummyKnoten");   // erzeugt einen Dummyknoten unter den Parameterknoten damit das Plus angezeigt wird
#if DEBUG
                    Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif

                    return true;
                }
            }

            Cursor oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            System.Windows.Forms.TreeNode newTreeNode = null;

            // neue Sortierung der Unterknoten

            ArrayList alSubParameters = new ArrayList();

            IApplicationProgram iApplicationProgram = _theDevice.ApplicationProgram;
            UIParameters UIParams = iApplicationProgram.UIParameters;
            IDeviceParameters iDevParameters = _theDevice.DeviceParameters;

            LkUiTagDataNode LkUiTagNodeDummy = (LkUiTagDataNode)_startNode.Tag;
            LkUiTagNodeDummy._fExamined = true;
            _startNode.Tag = LkUiTagNodeDummy;

            alSubParameters.Clear();

            Log_Info("Parameter: Name: " + _UIStartPara.Name + ", Anzahl DependentParameters: " + Convert.ToString(_UIStartPara.DependentParameters.Count));

            foreach (IUIParameter _UIPara in _UIStartPara.DependentParameters)
            {
                Log_Info("Bearbeite Parameter, Name: " + _UIPara.Name + " DON: " + Convert.ToString(_UIPara.DisplayOrder));
                alSubParameters.Add(_UIPara);
            }

            alSubParameters.Sort(new LkIUiParameterSortLess());		  // aktuelle Sortierung

            int nImageindex = 0;
            IDeviceParameter iDeviceParameter = null;

            Log_Info("Anzahl Knoten in Liste: " + Convert.ToString(alSubParameters.Count));
            int k = 0;


            foreach (IUIParameter _UISubPara in alSubParameters)
            {
                k++;
                Log_Info("Bearbeite Liste, Position: " + Convert.ToString(k));

                Log_Info("Knoten in Liste Name: " + _UISubPara.Name + " DON: " + Convert.ToString(_UISubPara.DisplayOrder));

                string sKey = _UISubPara._Key;

                iDeviceParameter = GetDeviceParameterFromKey(sKey, iDevParameters);

                if (iDeviceParameter.Visible == true)
                {
                    if (_UISubPara.IsPageParameter)
                    {
                        Log_Info("Knoten in Baum ausgeben Name: " + _UISubPara.Name + " DON: " + Convert.ToString(_UISubPara.DisplayOrder));

                        string sCleanDescription = _UISubPara.Description.Replace("\r\n"," "); 

                        if (m_fShowParamIDs)
                        {
                            string sPrefix = Convert.ToString(_UISubPara.DisplayOrder) + " " + Convert.ToString(_UISubPara.UniqueNumber)+" ";
                            newTreeNode = new System.Windows.Forms.TreeNode(sPrefix + sCleanDescription);
                            newTreeNode.Tag = new LkUiTagDataNode(false, _UISubPara.UniqueNumber, _UISubPara._Key, _UISubPara.Name, sPrefix + sCleanDescription);
                        }
                        else
                        {
                            newTreeNode = new System.Windows.Forms.TreeNode(sCleanDescription);
                            newTreeNode.Tag = new LkUiTagDataNode(false, _UISubPara.UniqueNumber, _UISubPara._Key, _UISubPara.Name, sCleanDescription);
                        }

                        if (!(_UISubPara.DefaultValue is System.DBNull))
                        {
                            nImageindex = Convert.ToInt32(_UISubPara.DefaultValue);
                            if (nImageindex > nMaxImageIndex)
                                nImageindex = 0;
                        }
                        else
                        {
                            string sWarning = "No ImageIndex defined. Assuming 0.\r\n\r\nParameterName: " + _UISubPara.Name + "\r\n\r\nParameterType: " + _UISubPara.ParameterType;
                            Log_Warning(sWarning);
                            MessageBox.Show(sWarning, "Reading database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                        newTreeNode.ImageIndex = nImageindex;
                        newTreeNode.SelectedImageIndex = nImageindex;

                        _startNode.Nodes.Add(newTreeNode);

                        BuildTree(_UISubPara, newTreeNode, _UIParams, _nAnzEbenen - 1);
                    }
                    else
                    {
                        BuildTree(_UISubPara, _startNode, _UIParams, _nAnzEbenen - 1);
                    }

                    if (_startNode != null)
                        _startNode.Expand();
                }
            }

            this.Cursor = oldCursor;

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
                return true;
        }

        #endregion

        #region "Funktionen für Formular"
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLkUiPlugInDialog));
            this.treeViewParameter = new System.Windows.Forms.TreeView();
            this.imageListNodes = new System.Windows.Forms.ImageList(this.components);
            this.panelTree = new System.Windows.Forms.Panel();
            this.splitterTree = new System.Windows.Forms.Splitter();
            this.panelRightArea = new System.Windows.Forms.Panel();
            this.panelParameters = new System.Windows.Forms.Panel();
            this.panelNames = new System.Windows.Forms.Panel();
            this.panelValues = new System.Windows.Forms.Panel();
            this.labelNoParameter = new System.Windows.Forms.Label();
            this.splitterHelp = new System.Windows.Forms.Splitter();
            this.panelHelp = new System.Windows.Forms.Panel();
            this.richTextBoxHelp = new System.Windows.Forms.RichTextBox();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonStandard = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.progressBarPara = new System.Windows.Forms.ProgressBar();
            this.panelTree.SuspendLayout();
            this.panelRightArea.SuspendLayout();
            this.panelParameters.SuspendLayout();
            this.panelHelp.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewParameter
            // 
            this.treeViewParameter.BackColor = System.Drawing.SystemColors.Window;
            this.treeViewParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewParameter.HideSelection = false;
            this.treeViewParameter.ImageIndex = 0;
            this.treeViewParameter.ImageList = this.imageListNodes;
            this.treeViewParameter.ItemHeight = 18;
            this.treeViewParameter.Location = new System.Drawing.Point(0, 0);
            this.treeViewParameter.Name = "treeViewParameter";
            this.treeViewParameter.SelectedImageIndex = 0;
            this.treeViewParameter.Size = new System.Drawing.Size(256, 564);
            this.treeViewParameter.TabIndex = 0;
            this.treeViewParameter.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewParameter_BeforeExpand);
            this.treeViewParameter.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewParameter_AfterSelect);
            this.treeViewParameter.Click += new System.EventHandler(this.treeViewParameter_Click);
            // 
            // imageListNodes
            // 
            this.imageListNodes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListNodes.ImageStream")));
            this.imageListNodes.TransparentColor = System.Drawing.Color.Magenta;
            this.imageListNodes.Images.SetKeyName(0, "");
            this.imageListNodes.Images.SetKeyName(1, "");
            this.imageListNodes.Images.SetKeyName(2, "");
            this.imageListNodes.Images.SetKeyName(3, "");
            this.imageListNodes.Images.SetKeyName(4, "");
            this.imageListNodes.Images.SetKeyName(5, "");
            this.imageListNodes.Images.SetKeyName(6, "");
            this.imageListNodes.Images.SetKeyName(7, "");
            this.imageListNodes.Images.SetKeyName(8, "");
            this.imageListNodes.Images.SetKeyName(9, "");
            this.imageListNodes.Images.SetKeyName(10, "");
            this.imageListNodes.Images.SetKeyName(11, "");
            this.imageListNodes.Images.SetKeyName(12, "");
            this.imageListNodes.Images.SetKeyName(13, "");
            this.imageListNodes.Images.SetKeyName(14, "");
            this.imageListNodes.Images.SetKeyName(15, "");
            this.imageListNodes.Images.SetKeyName(16, "");
            this.imageListNodes.Images.SetKeyName(17, "");
            this.imageListNodes.Images.SetKeyName(18, "");
            this.imageListNodes.Images.SetKeyName(19, "");
            this.imageListNodes.Images.SetKeyName(20, "");
            this.imageListNodes.Images.SetKeyName(21, "");
            this.imageListNodes.Images.SetKeyName(22, "");
            this.imageListNodes.Images.SetKeyName(23, "");
            this.imageListNodes.Images.SetKeyName(24, "");
            this.imageListNodes.Images.SetKeyName(25, "");
            this.imageListNodes.Images.SetKeyName(26, "");
            this.imageListNodes.Images.SetKeyName(27, "");
            this.imageListNodes.Images.SetKeyName(28, "");
            this.imageListNodes.Images.SetKeyName(29, "");
            this.imageListNodes.Images.SetKeyName(30, "");
            this.imageListNodes.Images.SetKeyName(31, "");
            this.imageListNodes.Images.SetKeyName(32, "");
            this.imageListNodes.Images.SetKeyName(33, "");
            this.imageListNodes.Images.SetKeyName(34, "");
            this.imageListNodes.Images.SetKeyName(35, "");
            this.imageListNodes.Images.SetKeyName(36, "");
            this.imageListNodes.Images.SetKeyName(37, "");
            this.imageListNodes.Images.SetKeyName(38, "");
            this.imageListNodes.Images.SetKeyName(39, "");
            this.imageListNodes.Images.SetKeyName(40, "");
            this.imageListNodes.Images.SetKeyName(41, "");
            this.imageListNodes.Images.SetKeyName(42, "");
            this.imageListNodes.Images.SetKeyName(43, "");
            this.imageListNodes.Images.SetKeyName(44, "");
            this.imageListNodes.Images.SetKeyName(45, "");
            this.imageListNodes.Images.SetKeyName(46, "");
            this.imageListNodes.Images.SetKeyName(47, "");
            this.imageListNodes.Images.SetKeyName(48, "");
            this.imageListNodes.Images.SetKeyName(49, "");
            this.imageListNodes.Images.SetKeyName(50, "");
            this.imageListNodes.Images.SetKeyName(51, "");
            this.imageListNodes.Images.SetKeyName(52, "");
            this.imageListNodes.Images.SetKeyName(53, "");
            this.imageListNodes.Images.SetKeyName(54, "");
            this.imageListNodes.Images.SetKeyName(55, "");
            this.imageListNodes.Images.SetKeyName(56, "");
            this.imageListNodes.Images.SetKeyName(57, "");
            this.imageListNodes.Images.SetKeyName(58, "");
            // 
            // panelTree
            // 
            this.panelTree.Controls.Add(this.treeViewParameter);
            this.panelTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTree.Location = new System.Drawing.Point(0, 0);
            this.panelTree.Name = "panelTree";
            this.panelTree.Size = new System.Drawing.Size(256, 564);
            this.panelTree.TabIndex = 8;
            // 
            // splitterTree
            // 
            this.splitterTree.Enabled = false;
            this.splitterTree.Location = new System.Drawing.Point(256, 0);
            this.splitterTree.Name = "splitterTree";
            this.splitterTree.Size = new System.Drawing.Size(3, 564);
            this.splitterTree.TabIndex = 9;
            this.splitterTree.TabStop = false;
            // 
            // panelRightArea
            // 
            this.panelRightArea.BackColor = System.Drawing.SystemColors.Control;
            this.panelRightArea.Controls.Add(this.panelParameters);
            this.panelRightArea.Controls.Add(this.splitterHelp);
            this.panelRightArea.Controls.Add(this.panelHelp);
            this.panelRightArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRightArea.Location = new System.Drawing.Point(259, 0);
            this.panelRightArea.Name = "panelRightArea";
            this.panelRightArea.Size = new System.Drawing.Size(542, 564);
            this.panelRightArea.TabIndex = 10;
            // 
            // panelParameters
            // 
            this.panelParameters.AutoScroll = true;
            this.panelParameters.BackColor = System.Drawing.SystemColors.Control;
            this.panelParameters.Controls.Add(this.panelNames);
            this.panelParameters.Controls.Add(this.panelValues);
            this.panelParameters.Controls.Add(this.labelNoParameter);
            this.panelParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelParameters.Location = new System.Drawing.Point(0, 0);
            this.panelParameters.Name = "panelParameters";
            this.panelParameters.Size = new System.Drawing.Size(542, 409);
            this.panelParameters.TabIndex = 12;
            this.panelParameters.Click += new System.EventHandler(this.panelParameters_Click);
            this.panelParameters.Resize += new System.EventHandler(this.panelParameters_Resize);
            // 
            // panelNames
            // 
            this.panelNames.BackColor = System.Drawing.SystemColors.Control;
            this.panelNames.Location = new System.Drawing.Point(0, 0);
            this.panelNames.Name = "panelNames";
            this.panelNames.Size = new System.Drawing.Size(250, 250);
            this.panelNames.TabIndex = 0;
            // 
            // panelValues
            // 
            this.panelValues.BackColor = System.Drawing.SystemColors.Control;
            this.panelValues.Location = new System.Drawing.Point(250, 0);
            this.panelValues.Name = "panelValues";
            this.panelValues.Size = new System.Drawing.Size(250, 250);
            this.panelValues.TabIndex = 1;
            // 
            // labelNoParameter
            // 
            this.labelNoParameter.BackColor = System.Drawing.SystemColors.Control;
            this.labelNoParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNoParameter.Location = new System.Drawing.Point(0, 0);
            this.labelNoParameter.Name = "labelNoParameter";
            this.labelNoParameter.Size = new System.Drawing.Size(542, 409);
            this.labelNoParameter.TabIndex = 2;
            this.labelNoParameter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitterHelp
            // 
            this.splitterHelp.BackColor = System.Drawing.SystemColors.Control;
            this.splitterHelp.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitterHelp.Location = new System.Drawing.Point(0, 409);
            this.splitterHelp.Name = "splitterHelp";
            this.splitterHelp.Size = new System.Drawing.Size(542, 4);
            this.splitterHelp.TabIndex = 11;
            this.splitterHelp.TabStop = false;
            // 
            // panelHelp
            // 
            this.panelHelp.BackColor = System.Drawing.SystemColors.Control;
            this.panelHelp.Controls.Add(this.richTextBoxHelp);
            this.panelHelp.Controls.Add(this.panelButtons);
            this.panelHelp.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelHelp.Location = new System.Drawing.Point(0, 413);
            this.panelHelp.Name = "panelHelp";
            this.panelHelp.Size = new System.Drawing.Size(542, 151);
            this.panelHelp.TabIndex = 10;
            // 
            // richTextBoxHelp
            // 
            this.richTextBoxHelp.BackColor = System.Drawing.SystemColors.Info;
            this.richTextBoxHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxHelp.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxHelp.Name = "richTextBoxHelp";
            this.richTextBoxHelp.ReadOnly = true;
            this.richTextBoxHelp.Size = new System.Drawing.Size(542, 95);
            this.richTextBoxHelp.TabIndex = 1;
            this.richTextBoxHelp.TabStop = false;
            this.richTextBoxHelp.Text = "";
            // 
            // panelButtons
            // 
            this.panelButtons.BackColor = System.Drawing.SystemColors.Control;
            this.panelButtons.Controls.Add(this.buttonStandard);
            this.panelButtons.Controls.Add(this.buttonHelp);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOK);
            this.panelButtons.Controls.Add(this.progressBarPara);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 95);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(542, 56);
            this.panelButtons.TabIndex = 0;
            // 
            // buttonStandard
            // 
            this.buttonStandard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStandard.Location = new System.Drawing.Point(378, 8);
            this.buttonStandard.Name = "buttonStandard";
            this.buttonStandard.Size = new System.Drawing.Size(75, 23);
            this.buttonStandard.TabIndex = 5;
            this.buttonStandard.Text = "Standard";
            this.buttonStandard.Visible = false;
            this.buttonStandard.Click += new System.EventHandler(this.buttonStandard_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHelp.Location = new System.Drawing.Point(457, 8);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 3;
            this.buttonHelp.Text = "Hilfe";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(298, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Abbrechen";
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(218, 8);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            // 
            // progressBarPara
            // 
            this.progressBarPara.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBarPara.Location = new System.Drawing.Point(0, 40);
            this.progressBarPara.Maximum = 300;
            this.progressBarPara.Name = "progressBarPara";
            this.progressBarPara.Size = new System.Drawing.Size(542, 16);
            this.progressBarPara.Step = 1;
            this.progressBarPara.TabIndex = 0;
            // 
            // FormLkUiPlugInDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(801, 564);
            this.ControlBox = false;
            this.Controls.Add(this.panelRightArea);
            this.Controls.Add(this.splitterTree);
            this.Controls.Add(this.panelTree);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "FormLkUiPlugInDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LkUiPlugInDialog";
            this.Closed += new System.EventHandler(this.FormLkUiPlugInDialog_Closed);
            this.Click += new System.EventHandler(this.FormLkUiPlugInDialog_Click);
            this.panelTree.ResumeLayout(false);
            this.panelRightArea.ResumeLayout(false);
            this.panelParameters.ResumeLayout(false);
            this.panelHelp.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

#region "Funktionen für Helpfile"

        private void DisplayHelp(IDeviceParameter _parameter)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            System.Windows.Forms.Cursor oldCursor = this.Cursor;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            richTextBoxHelp.Clear();

            try
            {
                string sKey = _parameter._Key;

                string sHelpPathId = GetHierchiePathIdFromStructure(sKey);

                if (File.Exists(m_sHelpFile))
                {
                    using System.Windows.Forms.RichTextBox rtxt = new System.Windows.Forms.RichTextBox();

                    rtxt.LoadFile(m_sHelpFile);

                    int nStartText = -1;
                    int nEndText = -1;

                    int nOffset = 1;

                    nStartText = rtxt.Find(sHelpPathId);

                    if (nStartText >= 0)
                    {
                        if (!m_fShowHelpIndex)      // Bei Wert fArea=false wird der Helpindex nicht mitangezeigt 
                            nOffset = sHelpPathId.Length + 1;

                        nEndText = rtxt.Find(m_sHelpIdentifier, nStartText + nOffset, RichTextBoxFinds.None);


                        if (nEndText < 0)       // EOF 
                            nEndText = rtxt.TextLength;

                        rtxt.Select(nStartText + nOffset, nEndText - nStartText - nOffset);

                        richTextBoxHelp.Rtf = rtxt.SelectedRtf;
                    }
                }
            }
            catch (Exception exp)
            {
                string sMessage = exp.Message;
                Log_Error("Hilfefindung fehlgeschlagen: " + sMessage);
            }

            this.Cursor = oldCursor;

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

#endregion

#region "Funktionen für Tabelle"
            /// <summary>

        /// <summary>
        /// Erzeugt ein Text Label für die Anzeige im Tabellenbereich
        /// </summary>
        /// <param name="_PanelPos">Position des Labels</param>
        /// <param name="_nHeight">Höhe des Labels</param>
        /// <param name="_parameter">ETS-Parameter welcher als Labeltext verwendet werden soll</param>
        /// <returns>fertig erzeugtes Label</returns>
        public Label CreateLabel(LkPanelPosition _PanelPos, int _nHeight, IDeviceParameter _parameter)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...Para) Start");
#endif
            string sText;

            if (m_fShowParamIDs)
            {
                if (_parameter.Parameter.Description == null)
                {
                    sText = Convert.ToString(_parameter.Parameter.DisplayOrder) + " " + Convert.ToString(_parameter.Parameter.UniqueNumber);
                }
                else
                {
                    sText = Convert.ToString(_parameter.Parameter.DisplayOrder) + " " + Convert.ToString(_parameter.Parameter.UniqueNumber) + " " + _parameter.Parameter.Description;
                }
            }
            else
            {
                if (_parameter.Parameter.Description == null)
                {
                    sText = "";
                }
                else
                {
                    sText = _parameter.Parameter.Description;
                }
            }

            
            Label label = CreateLabel(_PanelPos, _nHeight, sText);

            label.Tag = new LkUiTagDataControl(_parameter);
            label.Click += new EventHandler(lb_Click);

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...Para) Ende");
#endif
            return label;
        }

        private void lb_Click(object sender, EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            Label label = (Label)sender;
            LkUiTagDataControl LkUiTagLabel = (LkUiTagDataControl)label.Tag;
            IDeviceParameter iDeviceParameter = LkUiTagLabel._DeviceParameter;

            DisplayHelp(iDeviceParameter);


#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        /// <summary>
        /// Erzeugt ein Text Label für die Anzeige im Tabellenbereich
        /// </summary>
        /// <param name="_PanelPos">Position des Labels</param>
        /// <param name="_nHeight">Höhe des Labels</param>
        /// <param name="_sText">Text welcher als Labeltext verwendet werden soll</param>
        /// <returns>fertig erzeugtes Label</returns>
        public Label CreateLabel(LkPanelPosition _PanelPos, int _nHeight, string _sText)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...Text) Start");
#endif
            Label label = new System.Windows.Forms.Label();

            int nIndex = 0;
            string sTag = "";

            label.BackColor = System.Drawing.SystemColors.Control;
            label.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            label.Dock = System.Windows.Forms.DockStyle.Top;
            label.Size = new System.Drawing.Size(20, _nHeight);
            label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			label.Tag = null;

            if (_sText == null)
                nIndex = -1;
            else
                if (_sText.Equals(System.Convert.ToString(System.DBNull.Value)))
                    nIndex = -1;
                else
                    nIndex = _sText.IndexOf('\n');

            if (nIndex < 0)
            {
                sTag = _sText.Replace("&", "&&");
                label.Tag = new LkUiTagDataControl(sTag);
            }
            else
            {
                sTag = _sText.Replace("\r\n", " ");
                sTag = sTag.Replace("&", "&&");
                label.Tag = new LkUiTagDataControl(sTag);
            }

            label.Text = sTag;

            switch (_PanelPos)
            {
                case LkPanelPosition.ppNames: 
                    panelNames.Controls.Add(label); 
                    break;
                case LkPanelPosition.ppValues: 
                    panelValues.Controls.Add(label); 
                    break;
                default:
                    String sError = "Invalid LkPanelPosition Value";
                    Log_Error(sError);
                    MessageBox.Show(sError);
                    break;
            }

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...Text) Ende");
#endif

            return label;
        }


        [DllImport("kernel32.dll", EntryPoint = "Beep")]
        static extern bool Beep(uint frequenz, uint millisekunden);


        private void comboBox_Leave(object sender, EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        private void comboBox_Enter(object sender, EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            ComboBox comboBox = (ComboBox)sender;
            LkUiTagDataControl LkUiTagComboBox = (LkUiTagDataControl)comboBox.Tag;
            IDeviceParameter iDeviceParameter = LkUiTagComboBox._DeviceParameter;

            DisplayHelp(iDeviceParameter);

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif

            if (fComboBoxLeaveActive == true)
            {
#if DEBUG
                Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende weil bereits aktiv");
#endif
            }
            else
            {
                Cursor oldCursor = this.Cursor;
                this.Cursor = Cursors.WaitCursor;

                treeViewParameter.Enabled = false;

                fComboBoxLeaveActive = true;

                bool fComFailure = false;

                ComboBox comboBox = (ComboBox)sender;
                LkUiTagDataControl LkUiTagComboBox = (LkUiTagDataControl)comboBox.Tag;
                IDeviceParameter iDeviceParameter = LkUiTagComboBox._DeviceParameter;
                IParameterType parameterType = iDeviceParameter.Parameter.ParameterType;

                // Einträge wie in CreateComboBox sortiert; der gewählte Eintrag bestimmt den Wert, nicht sein (ggf. umbenannter) Text

                ArrayList alEnumValues = new ArrayList();

                foreach (IParameterEnumValue enumValue in parameterType.ParameterEnumValues)
                    alEnumValues.Add(enumValue);

                alEnumValues.Sort(new LkIUiEnumSortLess());

                bool fChanged = false;

                foreach (IParameterEnumValue enumValue in alEnumValues)
                {
                    // wenn der gewählte Eintrag gefunden wurde

                    if (alEnumValues.IndexOf(enumValue) == comboBox.SelectedIndex)
                    {
                        // der alte Wert und der aktuelle Wert sind unterschiedlich

                        if (!(enumValue.RealValue == Convert.ToInt32(iDeviceParameter.Value)))
                        {
                            switch (CheckParameters(iDeviceParameter.Parameter))
                            {
                                case DialogResult.Yes:					// wenn keine CO oder löschen erlaubt

                                    Log_Info("keine verbundenen Objekte vorhanden oder löschen erlaubt");

                                    Log_Info("Parametername: " + iDeviceParameter.Name + ", EnumWert: " + enumValue.DisplayedValue);
                                    Log_Info("RealValue in Datenbank schreiben: " + enumValue.RealValue);

                                    try
                                    {
                                        Log_Info("Vor Para speichern enumValue");
                                        iDeviceParameter.Value = enumValue.RealValue;              // Wert in Datenbank schreiben
                                        Log_Info("Nach Para speichern");

                                        fChanged = ggfsResetDependendParameters(iDeviceParameter);
                                    }

                                    catch (COMException)
                                    {
                                        Log_Error("ParameterValue schreiben fehlgeschlagen, Name: " + iDeviceParameter.Name + " Value: " + iDeviceParameter.Value);
                                        fComFailure = true;
                                    }

                                    // Fehlerentfernung
                                    // Nach Library-Aufruf ist ein zweites Schreiben wenn der letzte Schreibvorgang fehlgeschlagen ist erforderlich

                                    if (fComFailure == true)
                                    {
                                        try
                                        {
                                            fComFailure = false;
                                            Log_Info("Vor Para speichern enumValue 2. Versuch");
                                            iDeviceParameter.Value = enumValue.RealValue;              // Wert in Datenbank schreiben
                                            Log_Info("Nach Para speichern 2. Versuch");

                                            fChanged = ggfsResetDependendParameters(iDeviceParameter);
                                        }
                                        catch (COMException ex)
                                        {
                                            Log_Error("ParameterValue schreiben erneut fehlgeschlagen, Name: " + iDeviceParameter.Name + " Value: " + iDeviceParameter.Value);
                                            MessageBox.Show("Error writing Database Value!\r\n\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);

                                            foreach (IParameterEnumValue enumValue2 in alEnumValues)
                                            {
                                                if (Convert.ToInt32(iDeviceParameter.Value) == enumValue2.RealValue)
                                                {
                                                    comboBox.SelectedIndex = alEnumValues.IndexOf(enumValue2);
                                                }
                                            }
                                        }
                                    }

                                    if (fChanged == true && fComFailure == false)
                                    {
                                        TreeNode tN = treeViewParameter.SelectedNode;
                                        treeViewParameter.SelectedNode = m_rootNode;
                                        UpdateSelectedNode();
                                        treeViewParameter.SelectedNode = tN;
                                    }
                                    else
                                    {
                                        if (iDeviceParameter.Parameter.DependentParameters.Count > 0 && fComFailure == false)
                                        {
                                            UpdateSelectedNode();
                                        }
                                    }

                                    break;
                                case DialogResult.No:					// wenn COs und keine Löschung erlaubt
                                                                        // das sollte eigentlich nicht passieren, da Combobox nicht läuft

                                    Log_Info("Verbundene Objekte vorhanden und löschen nicht erlaubt");

                                    foreach (IParameterEnumValue enumValue2 in alEnumValues)
                                    {
                                        if (Convert.ToInt32(iDeviceParameter.Value) == enumValue2.RealValue)
                                        {
                                            comboBox.SelectedIndex = alEnumValues.IndexOf(enumValue2);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                fComboBoxLeaveActive = false;
                treeViewParameter.Enabled = true;
                this.Cursor = oldCursor;
#if DEBUG
                Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            }
            
        }

        /// <summary>
        /// Startet den Tabellenaufbau für den im Knoten abgelegten ETS-Parameter
        /// </summary>
        /// <param name="_UIParams">Zeiger auf Liste mit UIParametern</param>
        /// <param name="_node">Treenode welcher den ETS-Parameter enthält</param>
        private void buildTable(UIParameters _UIParams, TreeNode _node)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif

            Cursor oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            int i = 0;
            int nActDON = 0;
            IDeviceParameter iDeviceParameter;
            string sKey = "";

            labelNoParameter.Hide();
            progressBarPara.Value = 0;

            IDeviceParameters iDevParameters;
            IDeviceParameter iDevParameterKnoten;

            LkUiTagDataNode LkUiTagNodeDummy    = (LkUiTagDataNode)_node.Tag;
            iDevParameters                      = _theDevice.DeviceParameters;
            iDevParameterKnoten                 = GetDeviceParameterFromKey(LkUiTagNodeDummy._sKey,iDevParameters);

            ArrayList alParameters = new ArrayList();

            foreach (IUIParameter uiTempPara in iDevParameterKnoten.Parameter.DependentParameters)
            {
                // Auf erster Ebene kann auch mal ein Type_UI_Freigabe stehen

                Log_Info("Prüfe Name: " + uiTempPara.Name + " DON: " + Convert.ToString(uiTempPara.DisplayOrder));

                progressBarPara.Increment(1);

                if (uiTempPara.ParameterType.Name == "Type_UI_Freigabe")
                {
                    bool fDisabled = CheckForExternVisibility(uiTempPara);

                    if (fDisabled)
                    {
                        getSubParameters(_UIParams, uiTempPara, iDevParameters, ref alParameters);
                    }
                }
                else
                {
                    if (uiTempPara.IsPageParameter == false)
                    {
                        sKey = uiTempPara._Key;
                        iDeviceParameter = GetDeviceParameterFromKey(sKey, iDevParameters);


                        if (iDeviceParameter.Visible == true)
                        {
                            if (uiTempPara.LowAccess == EtecParameterAccessRight.etecPAReadWrite || uiTempPara.LowAccess == EtecParameterAccessRight.etecPAReadOnly)
                            {
                                // Parameter Reihenfolge Bestimmung
                                nActDON = uiTempPara.DisplayOrder;

                                i = 0;

                                // Liste aller aufzurufenden Parameter wird aufgebaut

                                alParameters.Add(uiTempPara);

                            }
                               getSubParameters(_UIParams, uiTempPara, iDevParameters, ref alParameters);
                        } // if device visible
                    }

                }

            }

            // Bestimme richtige Reihenfolge

            alParameters.Sort(new LkIUiParameterSortGreater());

            this.panelNames.Hide();
            this.panelValues.Hide();

            this.panelNames.Controls.Clear();
            this.panelValues.Controls.Clear();

            richTextBoxHelp.Clear();

            Log_Info("Parameterliste auslesen und anzeigen");

            int nParameters         = alParameters.Count;
            int nPositionInList     = 0;

            foreach (IUIParameter uiTempPara in alParameters)
            {
                nPositionInList++;

                sKey = uiTempPara._Key;
                iDeviceParameter = GetDeviceParameterFromKey(sKey, iDevParameters);

                progressBarPara.Increment(1);
                Log_Info("Name " + iDeviceParameter.Name + " DON: " + Convert.ToString(iDeviceParameter.Parameter.DisplayOrder));

                switch (uiTempPara.ParameterType.Name)
                {
                    case "Headline":
                            CreateHeadLine(ref iDeviceParameter);
                        break;
                    case "Pictureline":
                        CreatePictureLine(ref iDeviceParameter);
                        break;
                    default:
                        CreateLine(ref iDeviceParameter, (nParameters - nPositionInList + 1));
                        break;
                }
            }

            int nWidthNames = 0;
            int nWidthValues = 0;
            int nHeightValue = 0;

            if (nParameters > 0)
            {
                // Panelbreite anpassen

                nHeightValue = 0;

                // Größte Wert-Breite bestimmen

                foreach (System.Windows.Forms.Control aControl in panelValues.Controls)
                {
                    Graphics testGraphic = aControl.CreateGraphics();
                    SizeF size = new SizeF(0, 0);
                    int nWidthCalc = 0;
                    int nIcuHeight = 0;

                    if (aControl is ComboBox)
                    {
                        ComboBox comboFix = new ComboBox();
                        comboFix = (ComboBox)aControl;

                        Graphics testGraphicCombo = comboFix.CreateGraphics();

                        foreach (string s in comboFix.Items)
                        {
                            size = testGraphic.MeasureString(s, comboFix.Font);
                            int nwc = System.Convert.ToInt32(size.Width) + 24;
                            nWidthValues = Math.Max(nWidthValues, nwc);
                        }

                        Log_Info("CtrlHeight: " + aControl.Height);
                        Log_Info("ComboBoxHeight: " + comboFix.Height);
                        Log_Info("ComboBoxBoundsHeight: " + comboFix.Bounds.Height);
                        Log_Info("ComboBoxText: " + comboFix.Text);

                        if (m_fTableBefore)
                            nIcuHeight = comboFix.Height;
                        else
                            if (testGraphicCombo.DpiX <= 96)
                                nIcuHeight = comboFix.Height + 1;
                            else
                                nIcuHeight = comboFix.Height + 2;


                        testGraphicCombo.Dispose();
                    }
                    else
                    {


                        if (aControl is PictureBox)
                        {
                            PictureBox picBox = (PictureBox)aControl;
                            int nWidthPb = 0;

                            if (m_fPicBoxWorkaround == true && testGraphic.DpiX != 96)
                            {
                                Log_Info("Workaround für Picturebox");

                                float fxPix = -6.0F;
                                float fyPix = 3.0F;

                                float fw1 = (picBox.Image.Width * 96.0F) / testGraphic.DpiX;
                                float fh1 = (picBox.Image.Height * 96.0F) / testGraphic.DpiX;



                                float fw2 = fw1 + fxPix + 4.0F;
                                float fh2 = fh1 + fyPix + 4.0F;

                                nWidthPb = Convert.ToInt32(fw2);
                                nIcuHeight = Convert.ToInt32(fh2);
                                aControl.Height = nIcuHeight;
                            }
                            else
                            {
                                nWidthPb = picBox.Image.Width + 4;
                                nIcuHeight = aControl.Height;
                            }

                            m_fPicBoxWorkaround = false;


                            nWidthValues = Math.Max(nWidthValues, nWidthPb);
                            Log_Info("nWidthPb = " + nWidthPb);
                        }
                        else
                        {
                            size = testGraphic.MeasureString(aControl.Text, aControl.Font);
                            nWidthCalc = System.Convert.ToInt32(size.Width) + 24;
                            nWidthValues = Math.Max(nWidthValues, nWidthCalc);
                            nIcuHeight = aControl.Height;
                        }
                    }

                    nHeightValue += nIcuHeight;
                    testGraphic.Dispose();
                }

                panelNames.Height = nHeightValue;                       // gleich wie die Valuepanels, damit links und rechts gleiche Panels abschliessen
                panelValues.Height = nHeightValue;

                Log_Info("panelNames/Values.Height = " + Convert.ToString(panelNames.Height));

                // Größte Namen-Breite bestimmen

                foreach (System.Windows.Forms.Control aControl in panelNames.Controls)
                {
                    Graphics testGraphic = aControl.CreateGraphics();
                    SizeF size;

                    size = testGraphic.MeasureString(aControl.Text, aControl.Font);
                    int nwc = System.Convert.ToInt32(size.Width) + 24;
                    if (nwc == 24)      // Page Delimiter
                        nwc = 0;

                    nWidthNames = Math.Max(nWidthNames, nwc);

                    testGraphic.Dispose();
                }
            }

            // Panel Breiten anpassen

            int n1 = lkUiPluginParameter.nMinNameColumnWidth;
            panelNames.Width = Math.Max(nWidthNames, n1);

            int n2 = lkUiPluginParameter.nMinValueColumnWidth;
            panelValues.Width = Math.Max(nWidthValues, n2);

            Log_Info("panelValues.Width = " + Convert.ToString(panelValues.Width));

            panelValues.Location = new System.Drawing.Point(panelNames.Width, 0);

            panelParameters.Width = panelNames.Width + panelValues.Width;

            panelValues.Refresh();

            // Panels wieder anzeigen (oder Liste mit "Keine Parameter" anzeigen)


            if (panelNames.Controls.Count > 0)
            {
                this.panelNames.Show();
                this.panelValues.Show();
                m_fTableBefore = true;
            }
            else
            {
                labelNoParameter.Show();
                m_fTableBefore = false;
            }

            progressBarPara.Value = 0;

            this.Cursor = oldCursor;

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

#endregion

#region "Treeviewereignisse"

        private void treeViewParameter_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            Log_Info("Knoten: " + e.Node.Text);

            if (fComboBoxLeaveActive == true)
            {
#if DEBUG
                Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) SofortEnde");
#endif
            }
            else
            {
                SelectedNode = e.Node;

                IApplicationProgram iApplicationProgram = _theDevice.ApplicationProgram;
                UIParameters UIParams = iApplicationProgram.UIParameters;

                LkUiTagDataNode LkUiTagNode = (LkUiTagDataNode)e.Node.Tag;

                IDeviceParameters iDevParameters = _theDevice.DeviceParameters;
                IDeviceParameter iDevParameterKnoten = GetDeviceParameterFromKey(LkUiTagNode._sKey, iDevParameters);

                buildTable(UIParams, e.Node);

#if DEBUG
                Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            }
            
        }

        private void UpdateSelectedNode()
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif

			IApplicationProgram iApplicationProgram = _theDevice.ApplicationProgram;
			UIParameters UIParams = iApplicationProgram.UIParameters;

            IUIParameter iUIPara;
            IDeviceParameters iDevParameters = _theDevice.DeviceParameters;
            IDeviceParameter iDevParameterKnoten;

			LkUiTagDataNode l_LkUiTagNode;

            TreeNode tN = SelectedNode;
            tN.Nodes.Clear();

            l_LkUiTagNode = (LkUiTagDataNode)tN.Tag;
            iDevParameterKnoten = GetDeviceParameterFromKey(l_LkUiTagNode._sKey, iDevParameters);

            iUIPara = iDevParameterKnoten.Parameter;

            BuildTree(iUIPara, tN, UIParams, 5);

            buildTable(UIParams, tN);

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        private void panelParameters_Resize(object sender, System.EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            treeViewParameter.Select();

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        private void FormLkUiPlugInDialog_Click(object sender, System.EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            treeViewParameter.Select();

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        private void panelParameters_Click(object sender, System.EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            treeViewParameter.Select();

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        private void FormLkUiPlugInDialog_Closed(object sender, System.EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            treeViewParameter.Select();

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            Debug.Flush();
            Trace.Flush();
        }

        private void treeViewParameter_Click(object sender, System.EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            treeViewParameter.Select();

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        private void treeViewParameter_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            if (((LkUiTagDataNode)e.Node.Tag)._fExamined == false)
            {
                TreeNode tN = SelectedNode;
                SelectedNode = e.Node;

                IApplicationProgram iApplicationProgram = _theDevice.ApplicationProgram;
                UIParameters UIParams = iApplicationProgram.UIParameters;

                LkUiTagDataNode l_LkUiTagNode = (LkUiTagDataNode)e.Node.Tag;

                IDeviceParameters iDevParameters = _theDevice.DeviceParameters;

                IDeviceParameter iDevParameterKnoten;
                string sKey = l_LkUiTagNode._sKey;
                iDevParameterKnoten = GetDeviceParameterFromKey(sKey, iDevParameters);
                IUIParameter iUIPara = iDevParameterKnoten.Parameter;

                if (e.Node.Nodes.Count == 1)
                {
                    if (e.Node.Nodes[0].Text == "DummyKnoten")
                    {
                        e.Node.Nodes[0].Remove();
                    }
                }

                BuildTree(iUIPara, e.Node, UIParams, 1);

                SelectedNode = tN;
            }
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        #endregion

#region "Private functions for acutal functions"

		/// <summary>
		/// Prüft ob verbundene Objekte vorhanden bzw. ob löschen erlaubt ist
		/// </summary>
		/// <param name="parameter">ETS-Parameter welcher überprüft werden soll</param>
		/// <returns>DialogResult auf Verbindungen (true von checkAlldependentparameters, wenn Löschen rekursiv erlaubt, false von checkAllDependentParameters, wenn Löschen rekursiv nicht erlaubt)</returns>
        public DialogResult ConfirmDeletingAssociatedObjects(IUIParameter parameter)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            DialogResult returnValue = DialogResult.Retry;
            IApplicationProgram appProg = _theDevice.ApplicationProgram;
            CommunicationObjects commObjects1 = appProg.CommunicationObjects;
            DeviceCommunicationObjects commObjects = _theDevice.DeviceCommunicationObjects;

            // Alle, abhängigen Objektparameter holen

            RefCommunicationObjects commDependant;
            string sCommScanKey = "";

            commDependant   = parameter.DependentCommunicationObjects;
            Log_Info(parameter.Name + ", Abhängige Objekte: " + Convert.ToString(commDependant.Count));

            // alle abhängigen Objekte durchsuchen nach verbundenen Objekten

            foreach (ICommunicationObject iComObj in commDependant)
            {
                sCommScanKey = iComObj._Key;

                IDeviceCommunicationObject iScanDevComObj = GetConnectedDeviceObjectFromKey(sCommScanKey, commObjects);

                // wenn ein verbundenes Objekt gefunden wurde -> raus aus der Schleife, nachfragen ab hier

                if (iScanDevComObj != null)
                {
                    Log_Info("Objekt mit Verbindungen sichtbar: " + iScanDevComObj.Name);

                    returnValue = MessageBox.Show(lkUiPluginParameter.sMsgAssocWarn, lkUiPluginParameter.sCapAssocWarn, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    // frühes Ende
                    Log_Info("Return: " + returnValue.ToString());
#if DEBUG
                    Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende 1");
#endif
                    return returnValue;
                }
            }

            // spätes Ende

            Log_Info("Return: " + returnValue.ToString());
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende 2");
#endif
            return returnValue;
        }

		/// <summary>
		/// Prüft ob ein Löschen von verbundenen Objekten erfolgen kann
		/// </summary>
		/// <param name="_parameter">ETS-Parameter welcher überprüft werden soll</param>
		/// <returns>DialogResult auf Verbindungen (checkAlldependentparameters, im Fehlerfall retry)</returns>
		public DialogResult CheckParameters(IUIParameter _parameter)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
			// Startreturnwert, bei Ende des simplen Parameters ist der Returnwert gesetzt

            DialogResult returnValue    = DialogResult.Yes;
            DialogResult dr             = ConfirmDeletingAssociatedObjects(_parameter);

            switch (dr)
            {
                case DialogResult.Retry:
                    returnValue = CheckAllDependentParameters(_parameter);
					dr = returnValue;
					switch (dr)
					{
						case DialogResult.Retry:
							returnValue = DialogResult.Yes;
							Log_Info("Return: " + returnValue.ToString());
#if DEBUG
							Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende 4");
#endif
							return returnValue;
						case DialogResult.Yes:
							Log_Info("Return: " + returnValue.ToString());
#if DEBUG
							Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende 5");
#endif
							return returnValue;
						case DialogResult.No:
							Log_Info("Return: " + returnValue.ToString());
#if DEBUG
							Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende 6");
#endif
							return returnValue;
                        default:
                            break;
					}

                    break;
                case DialogResult.Yes:					// wenn COs und Löschung erlaubt ohne Parameterüberprüfung

                    returnValue = DialogResult.Yes;

                    // frühes Ende
                    Log_Info("Return: " + returnValue.ToString());
#if DEBUG
					Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende 1");
#endif
					return returnValue;

                case DialogResult.No:					// wenn COs und keine Löschung erlaubt

                    returnValue = DialogResult.No;

                    // frühes Ende
                    Log_Info("Return: " + returnValue.ToString());
#if DEBUG
					Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende 2");
#endif
					return returnValue;
            }

            // spätes Ende

            Log_Info("Return: " + returnValue.ToString());
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende 3");
#endif

            return returnValue;
        }
        
		/// <summary>
		/// Prüft, ob ein Löschen der verbundenen Objekte von abhängigen Parametern erlaubt ist, geht rekursiv durch U-Struktur
		/// </summary>
		/// <param name="_parameter">Übergeordneter ETS-Parameter welcher überprüft werden soll</param>
		/// <returns>DialogResult auf Verbindungen von abhängigen Parametern</returns>
		public DialogResult CheckAllDependentParameters(IUIParameter _parameter)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            DialogResult returnValue = DialogResult.Retry;
            DialogResult dr = DialogResult.Yes;

            RefUIParameters uiDependantPara = _parameter.DependentParameters;       // Alle abhängigen Datenbankparameter 

            Log_Info("Abhängige Parameter: " + Convert.ToString(uiDependantPara.Count));

            if (uiDependantPara.Count > 0)                                          // Abhängige Parameter vorhanden
            {
                foreach (IUIParameter uiPara in uiDependantPara)                    // Schleife durch alle abh. Parameter
                {
                    IDeviceParameter iDevParaUI = GetDeviceParameterFromKey(uiPara._Key,_theDevice.DeviceParameters); // Device-Parameter vom dependant Parameter

                    Log_Info("DevParameter gefunden " + iDevParaUI.Name);

                    if (iDevParaUI.Visible == true)					// Wenn der Parameter sichtbar ist
                    {
                        dr = ConfirmDeletingAssociatedObjects(uiPara);
                        switch (dr)
                        {
                            case DialogResult.Retry:
                                dr = CheckAllDependentParameters(uiPara);
                                switch (dr)
                                {
                                    case DialogResult.Retry:
                                        // nichts tun
                                        break;
                                    case DialogResult.Yes:
                                        Log_Info("Return: " + returnValue.ToString());
#if DEBUG
                                        Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende 4");
#endif
                                        return dr;	// keine Verbindungen oder löschen erlaubt

                                    case DialogResult.No:
                                        Log_Info("Return: " + returnValue.ToString());
#if DEBUG
                                        Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende 5");
#endif
                                        return dr;  // nicht weitermachen, sondern rausspringen, die CheckOldConnectedObjects Routine liefert die DialogResults
                                }
                                break;
                            case DialogResult.Yes:
                                returnValue = DialogResult.Yes;

                                // frühes Ende
                                Log_Info("Return: " + returnValue.ToString());
#if DEBUG
                                Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende 1");
#endif
                                return returnValue;

                            case DialogResult.No:
                                returnValue = DialogResult.No;

                                // frühes Ende
                                Log_Info("Return: " + returnValue.ToString());
#if DEBUG
                                Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende 2");
#endif
                                return returnValue;
                        }
                    }
                }
            }
            Log_Info("Return: " + returnValue.ToString());
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende 3");
#endif
            return returnValue;

        }
#endregion

#region Logging


        // release build
        /// <summary>
        /// Loggt eine Informationsmeldung
        /// </summary>
        /// <param name="_sInfo">Im <B>Infofenster der ETS</B> anzuzeigende Information</param>
        /// <returns>Nichts</returns>
        public void Log_Info(string _sInfo)
        {
            System.Diagnostics.Debug.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.fff ") + _sInfo);
            log.Log(LOGSEVERITY.LOGSEVERITY_INFORMATION, _sInfo);
        }

        /// <summary>
        /// Loggt eine Warnung
        /// </summary>
        /// <param name="_sWarning">Im <B>Warningfenster der ETS</B> anzuzeigende Warnung</param>
        /// <returns>Nichts</returns>
        public void Log_Warning(string _sWarning)
        {
            System.Diagnostics.Trace.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.fff ") + _sWarning);
            log.Log(LOGSEVERITY.LOGSEVERITY_WARNING, _sWarning);
        }

        /// <summary>
        /// Loggt einen Fehler
        /// </summary>
        /// <param name="_sError">Im <B>Errorfenster der ETS</B> anzuzeigende Warnung</param>
        /// <returns>Nichts</returns>
        public void Log_Error(string _sError)
        {
            System.Diagnostics.Trace.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.fff ") + _sError);
            log.Log(LOGSEVERITY.LOGSEVERITY_ERROR, _sError);

        }

#endregion

#region "Button Region"


        private void buttonStandard_Click(object sender, System.EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif

            Cursor oldCursor = this.Cursor;

            int nCountAll       = 0;
            int nCountReset     = 0;
            int nCountSteady    = 0;

            if ((MessageBox.Show(lkUiPluginParameter.sMsgResetWarn, lkUiPluginParameter.sCapResetWarn, MessageBoxButtons.YesNo, MessageBoxIcon.Warning)) == DialogResult.Yes)
            {
                this.Cursor = Cursors.WaitCursor;

				foreach (LkUiDeviceParameter lkuiDevPara in m_alBufferDeviceParameter)
                {
                    nCountAll++;

                    IDeviceParameter iDeviceParameter = lkuiDevPara.m_DeviceParameter;
                    IUIParameter iUIParameter = iDeviceParameter.Parameter;

                    if (!iDeviceParameter.Value.Equals(iUIParameter.DefaultValue))
                    {

                        Log_Info("Wert:    " + iDeviceParameter.Value);
                        Log_Info("Default: " + iUIParameter.DefaultValue);



                        if ((iUIParameter.ParameterType.BaseType != EtecBaseType.etecBTString))		// everything that's not a string is handled in the first clause
                        {
                            iDeviceParameter.Value = iUIParameter.DefaultValue; // Reset

                            Log_Info("Parameter zurückgesetzt: " + iUIParameter.Name);

                            nCountReset++;
                        }
                        else	// type is string
                        {
                            string sDefValue = "";

                            if (!(iUIParameter.DefaultValue is System.DBNull))   // System.DBNull is null in the catalog
                            {
                                sDefValue               = (string)iUIParameter.DefaultValue;
                                iDeviceParameter.Value  = sDefValue;

                                Log_Info("Parameter zurückgesetzt: " + iUIParameter.Name);

                                nCountReset++;
                            }
                            else
                            {
                                if (((string)iDeviceParameter.Value) != sDefValue)
                                {
                                    iDeviceParameter.Value = sDefValue;

                                    Log_Info("Parameter zurückgesetzt: " + iUIParameter.Name);

                                    nCountReset++;
                                }
                            }
                        }
                    } // match
                    else
                    {
                        nCountSteady++;
                    }
                } // for

                Log_Info("Para gesamt: " + nCountAll);
                Log_Info("Para Reset: " + nCountReset);
                Log_Info("Para OK: " + nCountSteady);

                // redraw of parameterdialog

				IApplicationProgram iApplicationProgram = _theDevice.ApplicationProgram;
				UIParameters UIParams = iApplicationProgram.UIParameters;

                treeViewParameter.Hide();
                treeViewParameter.SelectedNode = m_rootNode;
                m_rootNode.Nodes.Clear();
                BuildTree(m_UIRootPara, m_rootNode, UIParams, 1);

                if (m_rootNode != null)
                {
                    m_rootNode.Expand();
                    treeViewParameter.SelectedNode = m_rootNode;
                }

                treeViewParameter.Show();

                this.Cursor = oldCursor;
            }
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        private void buttonHelp_Click(object sender, System.EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            string thisAssemblyFileName = this.GetType().Assembly.Location;
            string strSubFolder = "";

			uint nLid = Ets3Helper.CurrentRunningEts3Language;

            // Aufruf des Helpfile
            strSubFolder = Path.GetDirectoryName(m_sBaseName) + "\\" + Path.GetFileNameWithoutExtension(m_sBaseName);
            string sHelpFileName = strSubFolder + "_" + nLid.ToString() + ".chm";

            if (!File.Exists(sHelpFileName))
                sHelpFileName = Path.GetDirectoryName(m_sBaseName) + "\\" + Path.GetFileNameWithoutExtension(m_sBaseName) + "_" + m_sDefaultLCID + ".chm";

            if (File.Exists(sHelpFileName))
            {
                System.Windows.Forms.Help.ShowHelp(this, sHelpFileName, "");
            }
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }
 


        /// <summary>
        /// Initialisiert die Texte der Datenbank anhand einer Conf-Daten datei
        /// </summary>
        private void InitPlugin()
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            IApplicationProgram iApplicationProgram = _theDevice.ApplicationProgram;
            IDeviceParameters devParas = _theDevice.DeviceParameters;
            IDeviceParameter iDeviceParameter;

            string sPath = "";
            string sValue = "";
            bool fPath = false;
            bool fValue = false;
            bool fMatch = false;

            string thisAssemblyFileName = this.GetType().Assembly.Location;

            string strSubFolder = "";

			uint nLid = Ets3Helper.CurrentRunningEts3Language;

            // hier falls en Text file da ist

            strSubFolder = Path.GetDirectoryName(m_sBaseName) + "\\" + Path.GetFileNameWithoutExtension(m_sBaseName);
            string sXmlFileName = strSubFolder + "_Txt_" + nLid.ToString() + ".conf";

            if (!File.Exists(sXmlFileName))
                sXmlFileName = Path.GetDirectoryName(m_sBaseName) + "\\" + Path.GetFileNameWithoutExtension(m_sBaseName) + "_Txt_" + m_sDefaultLCID + ".conf";

            if (File.Exists(sXmlFileName))
            {
                string sDevice = "App" + System.Convert.ToString(iApplicationProgram.DeviceType) + "_" + System.Convert.ToString(iApplicationProgram.Version);
                sDevice = sDevice.Replace(" ", "_");        // Nicht erlaubte Zeichen in Name

                XmlDocument mydoc = new XmlDocument();
                mydoc.XmlResolver = null;
                mydoc.Load(sXmlFileName);

                System.Xml.XmlNodeList rNL;
                System.Xml.XmlNodeList sNL;
                System.Xml.XmlNodeList tNL;

                rNL = mydoc.GetElementsByTagName("SD");

                foreach (System.Xml.XmlNode n1 in rNL)        // einige Parametergruppen 
                {
                    sNL = n1.ChildNodes;

                    foreach (System.Xml.XmlNode n2 in sNL)    // jede einzelne Parametergruppe
                    {
                        if (n2.Name == sDevice)
                        {
                            tNL = n2.ChildNodes;

                            foreach (System.Xml.XmlNode n3 in tNL)        // Sub-Parameter in Parametergruppe
                            {
                                fPath = false;
                                fValue = false;
                                fMatch = false;

                                foreach (System.Xml.XmlAttribute attr in n3.Attributes)
                                {
                                    if (attr.Name == "path")
                                    {
                                        sPath = attr.Value;
                                        fPath = true;
                                    }

                                    if (attr.Name == "value")
                                    {
                                        sValue = attr.Value;
                                        fValue = true;
                                    }
                                }

                                if (fValue == true && fPath == true)
                                {
                                    // collect now val file informations

                                    if (!(sPath == null))   // check initialized string
                                    {
                                        iDeviceParameter = GetDeviceParameterFromKey(sPath,devParas);

                                        if (sValue != Convert.ToString(iDeviceParameter.Value))
                                        {
                                            try
                                            {
                                                Log_Info("Vor Para speichern Text Init");
                                                iDeviceParameter.Value = sValue;              // Wert in Datenbank schreiben
                                                Log_Info("Nach Para speichern");
                                            }
                                            catch (System.Runtime.InteropServices.COMException)
                                            {
                                                Log_Error("ParameterValue schreiben fehlgeschlagen, Name: " + iDeviceParameter.Name + " Key: " + sPath + " Value: " + iDeviceParameter.Value );
												Log_Error("Parametertyp, Name: " + iDeviceParameter.Parameter.ParameterType.Name);
                                                fMatch          = true;
                                            }

                                            // Fehlerentfernung
                                            // Nach Library-Aufruf ist ein zweites Schreiben wenn der letzte Schreibvorgang fehlgeschlagen ist erforderlich

                                            if (fMatch == true)
                                            {
                                                try
                                                {
                                                    Log_Info("Vor Para speichern Text 2. Versuch");
                                                    iDeviceParameter.Value = sValue;              // Wert in Datenbank schreiben
                                                    Log_Info("Nach Para speichern 2. Versuch");
                                                }
                                                catch (System.Runtime.InteropServices.COMException ex)
                                                {
                                                    Log_Error("ParameterValue schreiben erneut fehlgeschlagen, Name: " + iDeviceParameter.Name + " Key: " + sPath + " Value: " + iDeviceParameter.Value);
                                                    MessageBox.Show("Error writing Database Value!\r\n\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

#endregion

#region "Raum-, Gewerk- und Kanalauswahl"

        private SortedList m_slChannelParameter = new SortedList();     // "Bezeichnung"-DeviceParameter je Kanalnummer

        /// <summary>
        /// Sammelt nach dem Einlesen den "Bezeichnung"-DeviceParameter jedes Kanals (unter der Seite "Kanal n"), nach Kanalnummer
        /// </summary>
        private void FillChannelParameterList()
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            IDeviceParameters iDevParameters = _theDevice.DeviceParameters;
            int nKanal;

            m_slChannelParameter.Clear();

            foreach (IUIParameter uiPara in _theDevice.ApplicationProgram.UIParameters)
            {
                if (uiPara.Name == LkUiKonstanten.sNameKanal)
                {
                    // Seite des Kanals suchen

                    IUIParameter uiPage = uiPara.ParentParameter;
                    while (uiPage != null && !uiPage.IsPageParameter)
                        uiPage = uiPage.ParentParameter;

                    if (uiPage != null && uiPage.Name.StartsWith(LkUiKonstanten.sNameKanalBase)
                        && Int32.TryParse(uiPage.Name.Substring(LkUiKonstanten.sNameKanalBase.Length), out nKanal))
                    {
                        m_slChannelParameter[nKanal] = GetDeviceParameterFromKey(uiPara._Key, iDevParameters);
                    }
                }
            }

            Log_Info("Kanalbezeichnungen gefunden: " + m_slChannelParameter.Count);
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        /// <summary>
        /// Liefert den DeviceParameter, dessen UI-Parameter diesen Namen hat (z.B. NameRaum2), sonst null
        /// </summary>
        private IDeviceParameter GetDeviceParameterFromName(string _sName)
        {
            foreach (LkUiDeviceParameter lkuiDevPara in m_alBufferDeviceParameter)
            {
                if (lkuiDevPara.m_DeviceParameter.Parameter.Name == _sName)
                    return lkuiDevPara.m_DeviceParameter;
            }
            return null;
        }

        /// <summary>
        /// Eintrag n zeigt den Wert des n. Namensparameters; ist er leer (oder fehlt er), bleibt der Text des Typs
        /// </summary>
        private void SetComboBoxNames(ComboBox _comboBox, ArrayList _alNameParameters)
        {
            int nSelected = _comboBox.SelectedIndex;

            _comboBox.SelectedIndexChanged -= new EventHandler(comboBox_SelectedIndexChanged);

            for (int i = 0; i < _comboBox.Items.Count; i++)
            {
                IDeviceParameter iNamePara = (IDeviceParameter)_alNameParameters[i];

                if (iNamePara != null && Convert.ToString(iNamePara.Value) != "")
                    _comboBox.Items[i] = Convert.ToString(iNamePara.Value);
            }

            _comboBox.SelectedIndex = nSelected;
            _comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
        }

        /// <summary>
        /// Combobox wie CreateComboBox, Eintrag n zeigt den Namen von Raum n (NameRaum n)
        /// </summary>
        public ComboBox CreateComboBoxRaeume(LkPanelPosition _PanelPos, ref IDeviceParameter _parameter, int _nIndex)
        {
            ComboBox comboBox = CreateComboBox(_PanelPos, ref _parameter, _nIndex);
            ArrayList alNames = new ArrayList();

            for (int i = 1; i <= comboBox.Items.Count; i++)
                alNames.Add(GetDeviceParameterFromName(LkUiKonstanten.sNameRaum + i));

            SetComboBoxNames(comboBox, alNames);
            return comboBox;
        }

        /// <summary>
        /// Combobox wie CreateComboBox, Eintrag n zeigt den Namen von Gewerk n (NameGewerk n)
        /// </summary>
        public ComboBox CreateComboBoxGewerke(LkPanelPosition _PanelPos, ref IDeviceParameter _parameter, int _nIndex)
        {
            ComboBox comboBox = CreateComboBox(_PanelPos, ref _parameter, _nIndex);
            ArrayList alNames = new ArrayList();

            for (int i = 1; i <= comboBox.Items.Count; i++)
                alNames.Add(GetDeviceParameterFromName(LkUiKonstanten.sNameGewerk + i));

            SetComboBoxNames(comboBox, alNames);
            return comboBox;
        }

        /// <summary>
        /// Combobox wie CreateComboBox, Eintrag n zeigt die Bezeichnung von Kanal n
        /// </summary>
        public ComboBox CreateComboBoxKanaele(LkPanelPosition _PanelPos, ref IDeviceParameter _parameter, int _nIndex)
        {
            ComboBox comboBox = CreateComboBox(_PanelPos, ref _parameter, _nIndex);
            ArrayList alNames = new ArrayList();

            for (int i = 1; i <= comboBox.Items.Count; i++)
                alNames.Add(m_slChannelParameter[i]);

            SetComboBoxNames(comboBox, alNames);
            return comboBox;
        }

#endregion
    }
}
