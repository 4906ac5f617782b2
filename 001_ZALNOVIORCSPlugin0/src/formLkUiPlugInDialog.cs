using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections;  // for ArrayList
using System.IO;           // for Check for Conf File
using System.Xml; // for XML parsing
using System.Runtime.InteropServices;
using System.Text;

using EIBA.Interop.EtecDOM;     // import Product Database & DeviceParameters
using EIBA.Interop.EtecHawk;    // import LaunchPad
using EIBA.Interop.EtecFwk;     // import Logging
using TSBaseTypes;               // TSBaseTypes
using ZALNOVIO.SDPlugin1;        // KNXFloat, Union_Int32_float, LkUiTagDataControl
using ZALNOVIO.SRF50Plugin0;     // LkPanelPosition, LkCharSet

namespace ZALNOVIO.RCSPlugin0
{
	[ComVisible(false)]
    public class FormLkUiPlugInDialog : System.Windows.Forms.Form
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
        private System.Windows.Forms.Button BtnCreateHelp;
        private System.Windows.Forms.Button buttonStandard;
        private System.Windows.Forms.Button buttonLDC;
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

                m_sBaseName = Path.GetDirectoryName(thisAssemblyFileName)+"\\TSRTRPlugin.dll";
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
                        this.BtnCreateHelp.Visible = fValue;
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
                        m_sBaseName = Path.GetDirectoryName(thisAssemblyFileName) + "\\TSRTRPlugin.dll";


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

        private void CreateHelpFileTemplate(int _nVerschachtelungtiefe)
        {
            ArrayList al = new ArrayList();

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Cursor oldCursor = this.Cursor;
                this.Cursor = Cursors.WaitCursor;

                for (int i = 0; i < m_alBufferDeviceParameter.Count; i++)
                {
                    LkUiDeviceParameter lkuiPara = (LkUiDeviceParameter)m_alBufferDeviceParameter[i];

                    SetHierchiePathToStructure(ref lkuiPara, _nVerschachtelungtiefe);

                    m_alBufferDeviceParameter[i] = lkuiPara;
                }

                ArrayList alClone = new ArrayList(m_alBufferDeviceParameter);
                alClone.Sort(new LkUiDeviceParameterSortHierarchiePath());

                string sActPath = "";
                string sOldPath = "";

                StreamWriter sw = new StreamWriter(saveFileDialog1.FileName);

                foreach (LkUiDeviceParameter lkuiPara in alClone)
                {
                    sActPath = lkuiPara.m_sHierachiePath + "\\" + lkuiPara.m_nDon.ToString();

                    if (String.Compare(sActPath,sOldPath,true)!= 0)
                    {
                        sw.WriteLine(lkuiPara.m_sHelpPathId);
                        sOldPath = sActPath;
                    }
                }

                sw.Close();

                this.Cursor = oldCursor;
            }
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
        
        public bool ReadDatabase()
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            IApplicationProgram iApplicationProgram;
            RefUIParameters refUIPara;
            UIParameters UIParams;

            int nEntries = 0;
            IUIParameter iUIParameter = null;

            iApplicationProgram = _theDevice.ApplicationProgram;
            refUIPara = iApplicationProgram.TopLevelParameters;

            UIParams = iApplicationProgram.UIParameters;

            // Progress bar

            formStart.IncrementProgressBarStart(17);

            // cache device parameter

            Log_Info("Alle DeviceParameter cachen Start");

            IDeviceParameters devParas = _theDevice.DeviceParameters;

            int nParaSize = devParas.Count;

            Log_Info("DeviceParameters.Count: " + nParaSize);

            m_alBufferDeviceParameter.Clear();

            for (int i = 1; i <= nParaSize; i++)
            {
                object oi = i;
                IDeviceParameter iDeviceParameter = (IDeviceParameter)devParas[oi];

                if (iDeviceParameter != null)
                {
                    string sKey = iDeviceParameter._Key;
                    m_alBufferDeviceParameter.Add(new LkUiDeviceParameter(sKey, iDeviceParameter));
                }
            }

            m_alBufferDeviceParameter.Sort(new LkUiDeviceParameterSort());
            Log_Info("DeviceParameter gefunden: " + m_alBufferDeviceParameter.Count);
            Log_Info("Alle DeviceParameter cachen Ende");

            // count UI parameters

            if (m_fCountDatabase)
            {
                int nListSize = 0;
                int nCntNotFound = 0;

                Log_Info("Alle UIParameter prüfen Start");
                Log_Info("UIParams.Count: " + UIParams.Count);

                foreach (IUIParameter uiDbPara in UIParams)
                {
                    nListSize++;

                    // Sicherheitscheck
                    if (m_fCheckDatabase)
                    {
                        try
                        {
                            object oDeviceParameter = devParas.GetObject(uiDbPara._Key);    // returns deviceparameters, if available
                        }
                        catch (Exception)
                        {
                            nCntNotFound++;
                        Log_Info(""+uiDbPara.DisplayOrder + "," + uiDbPara.get_Path(UIParams) + "," + uiDbPara.Name + ", nicht gefunden");  // Für grosse databases nur die notwendigsten Daten loggen
                       }
                    }
                }
                if (nCntNotFound > 0)
                    Log_Info("Nicht gefundene DeviceParameter: " + nCntNotFound);

                Log_Info("UIParams gefunden: " + nListSize);

                Log_Info("Alle UIParameter prüfen Ende");

                if (nListSize != nParaSize)
                {
                    Log_Info("Anzahl UIParameter != Anzahl DeviceParameter");
                    string sWarning = "Number of Database and Device Parameters is different\r\n\r\nCheck Your .vd4 file!\r\n\r\nDatabase Parameters: " + nListSize + "\r\n\r\nDevice Parameters: "+	nParaSize;
                    MessageBox.Show(sWarning, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

            }
            else
                Log_Info("UIParams.Count: Nicht gezählt");

            if (m_fMakeXmlDump)
            {
                string sXmlOut = "";

                string thisAssemblyFileName = this.GetType().Assembly.Location;
                string sXmlFileName = Path.ChangeExtension(thisAssemblyFileName, "ValTexte");

                // VisibleCheck

                string sPara_1 = "";
                string sPara_2 = "";
                string sPara_3 = "";
                string sPara_4 = "";
                string sPara_5 = "";
                string sPara_6 = "";

                string sDevice = "App" + System.Convert.ToString(iApplicationProgram.DeviceType) + "_" + System.Convert.ToString(iApplicationProgram.Version);
                sDevice = sDevice.Replace(" ", "_");        // Nicht erlaubte Zeichen in Name
                string sDevStartElem = "  <" + sDevice + ">";
                string sDevEndElem = "  </" + sDevice + ">";

                 sXmlOut = sXmlOut + "<"+ "?xml version=\"1.0\" encoding=\"utf-8\"?" + ">"+"\r\n";
				 sXmlOut = sXmlOut + "<RCS>"													+"\r\n";

				 sXmlOut = sXmlOut + sDevStartElem												+"\r\n";

                // Scanne alle Parameter.

                foreach (IUIParameter uiDbPara in UIParams)
                {
                    bool fFound = false;

                    // Suche nach Parametern vom Type "Type_Zeilentext" im DB-Device

                    if (!(uiDbPara.ParameterType == null))
                    {
                        if (uiDbPara.ParameterType.Name == "Type_Zeilentext")
                            if (Convert.ToString(uiDbPara.DefaultValue) != "")
                                fFound = true;

                        if (uiDbPara.ParameterType.Name == "Type_Infotext")
                            if (Convert.ToString(uiDbPara.DefaultValue) != "")
                                fFound = true;
                    }

                    if (fFound)
                    {
                        sPara_1 = "";
                        sPara_2 = "";
                        sPara_3 = "";
                        sPara_4 = "";
                        sPara_5 = "";
                        sPara_6 = "";

                        IUIParameter Parent = uiDbPara.ParentParameter;

                        if (Parent != null)
                        {
                            sPara_1 = Parent.Name;

                            IUIParameter Parent_2 = Parent.ParentParameter;

                            if (Parent_2 != null)
                            {
                                sPara_2 = Parent_2.Name;

                                IUIParameter Parent_3 = Parent_2.ParentParameter;

                                if (Parent_3 != null)
                                {
                                    sPara_3 = Parent_3.Name;

                                    IUIParameter Parent_4 = Parent_3.ParentParameter;

                                    if (Parent_4 != null)
                                    {
                                        sPara_4 = Parent_4.Name;

                                        IUIParameter Parent_5 = Parent_4.ParentParameter;

                                        if (Parent_5 != null)
                                        {
                                            sPara_5 = Parent_5.Name;

                                            IUIParameter Parent_6 = Parent_5.ParentParameter;

                                            if (Parent_6 != null)
                                            {
                                                sPara_6 = Parent_6.Name;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        string sXmlElemName = sPara_6 + sPara_5 + sPara_4 + sPara_3 + sPara_2 + sPara_1;
                        sXmlElemName = sXmlElemName.Replace(" ", "");
                        sXmlElemName = sXmlElemName.Replace(".", "");
                        sXmlElemName = sXmlElemName.Replace(",", "");
                        sXmlElemName = sXmlElemName.Replace("-", "");
                        sXmlElemName = sXmlElemName.Replace("/", "");

						sXmlOut = sXmlOut + "    <s" + XmlConvert.EncodeLocalName(sXmlElemName) + " path=\"" + System.Security.SecurityElement.Escape(uiDbPara.get_Path(UIParams)) + "\" value=\"" + System.Security.SecurityElement.Escape(Convert.ToString(uiDbPara.DefaultValue)) + "\" />" + "\r\n";
                    }
                }

                sXmlOut = sXmlOut + sDevEndElem + "\r\n";
                sXmlOut = sXmlOut + "</RCS>"													+"\r\n";

				Encoding theEncoding = Encoding.GetEncoding("utf-8");

				File.WriteAllText (sXmlFileName, sXmlOut, theEncoding);
            }

            formStart.IncrementProgressBarStart(17);

            // cache Object Parameter

            Log_Info("Alle DeviceObjekte cachen Start");

            IDeviceCommunicationObjects devObjs = _theDevice.DeviceCommunicationObjects;

            int nObjSize = devObjs.Count;

            m_alBufferDeviceObjects.Clear();

            for (int i = 1; i <= nObjSize; i++)
            {
                object oi = i;
                IDeviceCommunicationObject iDeviceObject = (IDeviceCommunicationObject)devObjs[oi];

                if (iDeviceObject != null)
                {
                    string sKey = iDeviceObject._Key;
                    m_alBufferDeviceObjects.Add(new LkUiDeviceObject(sKey, iDeviceObject));
                }
            }

            m_alBufferDeviceObjects.Sort(new LkUiDeviceObjectSort());
            Log_Info("DeviceObjekte gefunden: " + m_alBufferDeviceObjects.Count);
            Log_Info("Alle DeviceObjekte cachen Ende");

            // read plugin parameter

            formStart.IncrementProgressBarStart(17);

            devParas = _theDevice.DeviceParameters;
            string l_sKey = "";

            string sForm1Txt = "";
            string sForm1SubTxt = "";
			string sMessageBox1Txt = "";
			string sMessageBox2Txt = "";
            string sMessageBox3Txt = "";
            string sMessageBox4Txt = "";
            string sResetWarn1Txt = "";
            string sResetWarn2Txt = "";
            string sResetWarn3Txt = "";
            string sResetWarn4Txt = "";
            string sResetWarn5Txt = "";
            string sResetWarn6Txt = "";

            bool fForm1Txt = false;
            bool fForm1SubTxt = false;
            bool fMessageBox1Txt = false;
            bool fMessageBox2Txt = false;
            bool fMessageBox3Txt = false;
            bool fMessageBox4Txt = false;
            bool fResetWarn1Txt = false;
            bool fResetWarn2Txt = false;
            bool fResetWarn3Txt = false;
            bool fResetWarn4Txt = false;
            bool fResetWarn5Txt = false;
            bool fResetWarn6Txt = false;

			string sMessageBox1Cap = "";
			string sMessageBox2Cap = "";
            string sButtonOKTxt = "";
            string sButtonCancelTxt = "";
            string sButtonResetTxt = "";
            string sButtonHelpTxt = "";
            string sMessageBoxInvalidValueTxt = "";

            foreach (IUIParameter uiPara in refUIPara)
            {
                if (uiPara.IsPageParameter && uiPara.DisplayOrder == 10)   // Plugin Initialisierungswerte gefunden
                {
                    iUIParameter = uiPara;
                    foreach (IUIParameter uiDbPara in uiPara.DependentParameters)
                    {
                        l_sKey = uiDbPara._Key;

                        IDeviceParameter iDeviceParameter = GetDeviceParameterFromKey(l_sKey, devParas);
                        switch (uiDbPara.DisplayOrder)
                        {
                            case 11:    lkUiPluginParameter.nWindowWidth		= Convert.ToInt32(iDeviceParameter.Value); break;
                            case 12:    lkUiPluginParameter.nWindowHeight		= Convert.ToInt32(iDeviceParameter.Value); break;
                            case 13:    lkUiPluginParameter.nTreeRatio			= Convert.ToInt32(iDeviceParameter.Value); break;
                            case 14:    lkUiPluginParameter.nParameterRatio		= Convert.ToInt32(iDeviceParameter.Value); break;
                            case 15:    lkUiPluginParameter.nParaNameRatio		= Convert.ToInt32(iDeviceParameter.Value); break;
                            case 16: 
                                              switch (Convert.ToInt32(iDeviceParameter.Value))
                                              { 
                                                  case 0:     lkUiPluginParameter.fResizeParaColumns = false;    break;
                                                  case 1:     lkUiPluginParameter.fResizeParaColumns = true;     break;
                                                  default:
                                                              string sNoticeBox = "Invalid Parameter Value for ResizeParaColumns, assuming true";
                                                              Log_Warning(sNoticeBox);
                                                              MessageBox.Show(sNoticeBox, "Reading Database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                              lkUiPluginParameter.fResizeParaColumns = true;
                                                              break;
                                              }
                                              break;
                            case 17: 
                                              lkUiPluginParameter.nMinNameColumnWidth = Convert.ToInt32(iDeviceParameter.Value);
                                              break;
                            case 18:
                                              lkUiPluginParameter.nMinValueColumnWidth = Convert.ToInt32(iDeviceParameter.Value);
                                              break;
                            case 19: 
                                              switch (Convert.ToInt32(iDeviceParameter.Value))
                                              { 
                                                  case 0:     lkUiPluginParameter.fWindowSizable = false; break;
                                                  case 1:     lkUiPluginParameter.fWindowSizable = true;  break;
                                                  default:
                                                              string sNoticeBox = "Invalid Parameter Value for WindowSizable, assuming false";
                                                              Log_Warning(sNoticeBox);
                                                              MessageBox.Show(sNoticeBox, "Reading Database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                              lkUiPluginParameter.fWindowSizable = false;
                                                              break;
                                              }
                                              break;
                            case 20: 
                                              switch (Convert.ToInt32(iDeviceParameter.Value))
                                              { 
                                                  case 0:     lkUiPluginParameter.fTreeViewSizable = false;	break;
                                                  case 1:     lkUiPluginParameter.fTreeViewSizable = true;	break;
                                                  default:
                                                              string sNoticeBox = "Invalid Parameter Value for TreeViewSizable, assuming true";
                                                              Log_Warning(sNoticeBox);
                                                              MessageBox.Show(sNoticeBox, "Reading Database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                              lkUiPluginParameter.fTreeViewSizable = false;
                                                              break;
                                              }
                                              break;
                            case 21:
                                              sForm1Txt = Convert.ToString(uiDbPara.Description);
                                              fForm1Txt = true;
                                              break;
                            case 22:
                                              sForm1SubTxt = Convert.ToString(uiDbPara.Description);
                                              fForm1SubTxt = true;
                                              break;
                            case 23:
                                              sMessageBox1Cap = Convert.ToString(uiDbPara.Description);
                                              lkUiPluginParameter.sCapAssocWarn = sMessageBox1Cap;
                                              break;
                            case 24:
                                              sMessageBox1Txt = Convert.ToString(uiDbPara.Description);
                                              fMessageBox1Txt = true;
                                              break;
                            case 25:
                                              sMessageBox2Txt = Convert.ToString(uiDbPara.Description);
                                              fMessageBox2Txt = true;
                                              break;
                            case 26:
                                              sMessageBox3Txt = Convert.ToString(uiDbPara.Description);
                                              fMessageBox3Txt = true;
                                              break;
                            case 27:
                                              sMessageBox4Txt = Convert.ToString(uiDbPara.Description);
                                              fMessageBox4Txt = true;
                                              break;
                            case 34:
                                              sMessageBox2Cap = Convert.ToString(uiDbPara.Description);
                                              lkUiPluginParameter.sCapResetWarn = sMessageBox2Cap;
                                              break;
                            case 28:
                                              sResetWarn1Txt = Convert.ToString(uiDbPara.Description);
                                              fResetWarn1Txt = true;
                                              break;
                            case 29:
                                              sResetWarn2Txt = Convert.ToString(uiDbPara.Description);
                                              fResetWarn2Txt = true;
                                              break;
                            case 30:
                                              sResetWarn3Txt = Convert.ToString(uiDbPara.Description);
                                              fResetWarn3Txt = true;
                                              break;
                            case 31:
                                              sResetWarn4Txt = Convert.ToString(uiDbPara.Description);
                                              fResetWarn4Txt = true;
                                              break;
                            case 32:
                                              sResetWarn5Txt = Convert.ToString(uiDbPara.Description);
                                              fResetWarn5Txt = true;
                                              break;
                            case 33:
                                              sResetWarn6Txt = Convert.ToString(uiDbPara.Description);
                                              fResetWarn6Txt = true;
                                              break;
                            case 35:
                                              sButtonOKTxt = Convert.ToString(uiDbPara.Description);
                                              lkUiPluginParameter.sBtnOK = sButtonOKTxt;
                                              break;
                            case 36:
                                              sButtonCancelTxt = Convert.ToString(uiDbPara.Description);
                                              lkUiPluginParameter.sBtnCancel = sButtonCancelTxt;
                                              break;
                            case 37:
                                              sButtonResetTxt = Convert.ToString(uiDbPara.Description);
                                              lkUiPluginParameter.sBtnReset = sButtonResetTxt;
                                              break;
                            case 38:
                                              sButtonHelpTxt = Convert.ToString(uiDbPara.Description);
                                              lkUiPluginParameter.sBtnHelp = sButtonHelpTxt;
                                              break;
                            case 40:
                                              sMessageBoxInvalidValueTxt = Convert.ToString(uiDbPara.Description);
                                              lkUiPluginParameter.sMsgInvalidValue = sMessageBoxInvalidValueTxt;
                                              break;
                            case 39:
                                              switch (Convert.ToInt32(iDeviceParameter.Value))
                                              {
                                                  case 0:     lkUiPluginParameter.fPlugInInit = false; break;
                                                  case 1:     lkUiPluginParameter.fPlugInInit = true;
                                                              if (!m_fMakeXmlDump) iDeviceParameter.Value = 0;	// Reset für nächstes Mal
                                                              break;
                                                  default:
                                                              string sNoticeBox = "Invalid Parameter Value for PlugInInit, assuming false";
                                                              Log_Warning(sNoticeBox);
                                                              MessageBox.Show(sNoticeBox, "Reading Database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                              lkUiPluginParameter.fPlugInInit = false;
                                                              break;
                                              }
                                              break;
                        }

                    }
                    break;
                }
            }

            // Parameterübergabe als Beschriftungsgruppe in Plugincombobox

            if (fForm1SubTxt == true && fForm1Txt == true)
                lkUiPluginParameter.sNoParameter = sForm1Txt + " " + sForm1SubTxt;
            if (fMessageBox1Txt == true && fMessageBox2Txt == true && fMessageBox3Txt == true && fMessageBox4Txt == true)
				lkUiPluginParameter.sMsgAssocWarn = sMessageBox1Txt + " " + sMessageBox2Txt + " " + sMessageBox3Txt + " " + sMessageBox4Txt; 
            if (fResetWarn1Txt == true && fResetWarn2Txt == true && fResetWarn3Txt == true && fResetWarn4Txt == true && fResetWarn5Txt == true && fResetWarn6Txt == true)
                lkUiPluginParameter.sMsgResetWarn = sResetWarn1Txt + " " + sResetWarn2Txt + " " + sResetWarn3Txt + " " + sResetWarn4Txt + " " + sResetWarn5Txt + " " + sResetWarn6Txt;

            // Initialisierung
            // Setzt bei Plugin-Init die Parameter direkt vor dem Start

            if (lkUiPluginParameter.fPlugInInit && !m_fMakeXmlDump )
            {
                InitPlugin();
                lkUiPluginParameter.fPlugInInit = false;
            }

            // Ermittle horizontale Anzahl Bitmaps

            this.nMaxImageIndex = (this.imageListNodes.Images.Count - 1);

            // Baue root node

            formStart.IncrementProgressBarStart(17);

            int nImageindex = 0;

            foreach (IUIParameter uiDbPara in refUIPara)
            {
                if (uiDbPara.IsPageParameter && uiDbPara.DisplayOrder == 100)
                {
                    m_UIRootPara = uiDbPara;         // RootParameter wird zwischengespeichert für ggf. Reset

                    Log_Info("Rootknoten gefunden Name: " + uiDbPara.Name + " DON: " + Convert.ToString(uiDbPara.DisplayOrder));

                    m_rootNode = new System.Windows.Forms.TreeNode(_theDevice.IndividualAddressText + " " + _theDevice.Description + " " + _theDevice.Name);
                    m_rootNode.Tag = new LkUiTagDataNode(false, uiDbPara.UniqueNumber, uiDbPara._Key, uiDbPara.Name, uiDbPara.Description);

                    nImageindex = Convert.ToInt32(uiDbPara.DefaultValue);
                    if (nImageindex > nMaxImageIndex)
                        nImageindex = 0;

                    m_rootNode.ImageIndex = nImageindex;
                    m_rootNode.SelectedImageIndex = nImageindex;

                    treeViewParameter.Nodes.Add(m_rootNode);

                    nEntries++;

                    // ProgressBar

                    formStart.IncrementProgressBarStart(17);

                    // Baum aufbauen
                    BuildTree(uiDbPara, m_rootNode, UIParams, 1);

                    if (m_rootNode != null)
                    {
                        m_rootNode.Expand();
                        treeViewParameter.SelectedNode = m_rootNode;
                    }

                    break;
                }
            }
            sDeviceName = _theDevice.Name;

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return true;
        }

        #endregion

        #region "Funktionen für Externe Aufrufe"

        /// <summary>
        ///  Startet die Maske für die Device mit den Device Parametern
        /// </summary>
        /// <param name="theDevice">Device welche dargestellt werden soll, sollte die passenden Parameter enthalten</param>
        /// <returns>DialogResult, Status vom Ende der Maske</returns>
        public DialogResult StartForThisDevice(IDevice theDevice)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif


            _theDevice = theDevice;
            formLDC._theDevice = theDevice;

            m_fPicBoxWorkaround = true;     // Anfangs wird fuer das workaround berechnet wieviel % der Schrift um wieviele Pixel nach rechts verschoben wird

            m_fTableBefore = false;         // Init kein Table vorhanden, TableBehavior: ClearCtrl usw

            // ProgressBar

            formStart.SetProgressBarStart(0);

            // starte form1
            formStart.Show();
            formStart.Refresh();            // Sofortiges Zeichnen forcieren

            // ReadDatabase

            if (ReadDatabase())
            {
                // Progress bar

                formStart.IncrementProgressBarStart(17);

                // Titel

                this.Text = formStart.m_sVersion;

                // Plugin-Vorgaben

                this.Height                     = lkUiPluginParameter.nWindowHeight;
                this.Width                      = lkUiPluginParameter.nWindowWidth;

                if (lkUiPluginParameter.fWindowSizable) 
                    this.FormBorderStyle = FormBorderStyle.Sizable;
                else
                    this.FormBorderStyle = FormBorderStyle.FixedSingle;

                panelTree.Width                 = System.Convert.ToInt32(this.Width * (lkUiPluginParameter.nTreeRatio / 100f));
                panelHelp.Height                = System.Convert.ToInt32(this.Height * (((float)100.0 - lkUiPluginParameter.nParameterRatio) / 100f));
                panelNames.Width                = lkUiPluginParameter.nMinNameColumnWidth;
                int n1 = panelParameters.Width - panelNames.Width;
                int n2 = lkUiPluginParameter.nMinValueColumnWidth;
                panelValues.Width =  Math.Max(n1, n2); 
                panelValues.Location            = new System.Drawing.Point(panelNames.Width, 0);
                
                if (lkUiPluginParameter.fTreeViewSizable)
                    splitterTree.Enabled        = true;
                else
                    splitterTree.Enabled        = false;
                
                labelNoParameter.Text           = lkUiPluginParameter.sNoParameter;
    
                this.buttonOK.Text              = lkUiPluginParameter.sBtnOK;
                this.buttonCancel.Text          = lkUiPluginParameter.sBtnCancel;
                this.buttonStandard.Text        = lkUiPluginParameter.sBtnReset;
                this.buttonHelp.Text            = lkUiPluginParameter.sBtnHelp;
            } // if (ReadDatabase())
            else
                this.Text = "Error reading Database";

            formStart.Hide();
            formStart.SetProgressBarStart(0);

            // starte Form1

            DialogResult dr = this.ShowDialog();

            Log_Info("ReturnValue: " + dr.ToString());

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return dr;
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
            this.buttonLDC = new System.Windows.Forms.Button();
            this.buttonStandard = new System.Windows.Forms.Button();
            this.BtnCreateHelp = new System.Windows.Forms.Button();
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
            this.panelParameters.SizeChanged += new System.EventHandler(this.panelParameters_SizeChanged);
            this.panelParameters.Click += new System.EventHandler(this.panelParameters_Click);
            this.panelParameters.DoubleClick += new System.EventHandler(this.panelParameters_DoubleClick);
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
            this.panelButtons.Controls.Add(this.buttonLDC);
            this.panelButtons.Controls.Add(this.buttonStandard);
            this.panelButtons.Controls.Add(this.BtnCreateHelp);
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
            // buttonLDC
            // 
            this.buttonLDC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLDC.Enabled = false;
            this.buttonLDC.Location = new System.Drawing.Point(102, 8);
            this.buttonLDC.Name = "buttonLDC";
            this.buttonLDC.Size = new System.Drawing.Size(110, 23);
            this.buttonLDC.TabIndex = 6;
            this.buttonLDC.Text = "Service Download";
            this.buttonLDC.Visible = false;
            this.buttonLDC.Click += new System.EventHandler(this.buttonLDC_Click);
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
            // BtnCreateHelp
            // 
            this.BtnCreateHelp.Location = new System.Drawing.Point(8, 8);
            this.BtnCreateHelp.Name = "BtnCreateHelp";
            this.BtnCreateHelp.Size = new System.Drawing.Size(88, 23);
            this.BtnCreateHelp.TabIndex = 4;
            this.BtnCreateHelp.Text = "CreateHelp";
            this.BtnCreateHelp.Visible = false;
            this.BtnCreateHelp.Click += new System.EventHandler(this.BtnCreateHelp_Click);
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
        /// Erzeugt ein Trennpanel
        /// </summary>
        /// <param name="_ePanelPos">Position des Trennpanels</param>
        /// <param name="_nHeight">Höhe des Trennpanels</param>
        /// <returns>Ok</returns>
        public bool CreatePanel(LkPanelPosition _ePanelPos, int _nHeight)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            Panel panel = new System.Windows.Forms.Panel();

            panel.BackColor = System.Drawing.SystemColors.Control;
            panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel.Dock = System.Windows.Forms.DockStyle.Top;
            panel.Size = new System.Drawing.Size(20, _nHeight);

            switch (_ePanelPos)
            {
                case LkPanelPosition.ppNames: panelNames.Controls.Add(panel); break;
                case LkPanelPosition.ppValues: panelValues.Controls.Add(panel); break;
                default:
                    String sError = "Invalid LkPanelPosition Value";
                    Log_Error(sError);
                    MessageBox.Show(sError);
                    break;
            }

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return true;
        }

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

        private void label_Resize(object sender, EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        /// <summary>
        /// Erzeugt eine Textbox für die Anzeige im Parameterbereich
        /// </summary>
        /// <param name="_PanelPos">Position der Textbox</param>
        /// <param name="_parameter">ETS-Parameter welcher in der Textbox angezeigt werden soll</param>
        /// <param name="_nIndex">Index des Parameters im TAB-Index</param>
        /// <returns>fertig erzeugte Textbox</returns>
        public TextBox CreateTextBox(LkPanelPosition _PanelPos, ref IDeviceParameter _parameter, int _nIndex)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            TextBox textBox = new System.Windows.Forms.TextBox();

            IParameterType parameterType = _parameter.Parameter.ParameterType;

            switch (parameterType.BaseType)
            {
                case EtecBaseType.etecBTUnsigned:
                case EtecBaseType.etecBTSigned:

                    int nSubLen = Math.Min(parameterType.Name.Length, "Type_LFloat".Length);
                    string sSubLen = parameterType.Name.Substring(0, nSubLen);

                    switch (sSubLen)
                    {
                        case "Type_LFloat":
                            Union_Int32_float uniLFloat;
                            uniLFloat = new Union_Int32_float();
                            uniLFloat.n32 = Convert.ToInt32(_parameter.Value);
                            textBox.Text = string.Format("{0:G10}", uniLFloat.f32);     // Korrektur wegen Rundung auf 6 Nachkommastellen
                            break;
                        case "Type_SFloat":
                            KNXFloat knxSFloat;
                            knxSFloat = new KNXFloat((ushort)Convert.ToInt16(_parameter.Value));
                            textBox.Text = string.Format("{0:G10}", knxSFloat.GetFloat());     // Korrektur wegen Rundung auf 6 Nachkommastellen
                            break;
                    }

                    break;
                case EtecBaseType.etecBTString:
                    textBox.MaxLength = Convert.ToInt32((parameterType.SizeInBits) / 8 - 1);
                    textBox.Text = Convert.ToString(_parameter.Value);
                    break;
                case EtecBaseType.etecBTNone:
                    break;
                default:
					throw new Exception("Ungültiger EtecBaseType");
            }

            textBox.BackColor = System.Drawing.SystemColors.Info;
            textBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            textBox.Dock = System.Windows.Forms.DockStyle.Top;
            textBox.TabIndex = _nIndex;

            if (_parameter.Parameter.LowAccess == EtecParameterAccessRight.etecPAReadOnly)
            {
                textBox.ReadOnly = true;
                textBox.Enabled = false;
                textBox.ForeColor = System.Drawing.SystemColors.GrayText;
            }

            textBox.Tag = new LkUiTagDataControl(_parameter);
            textBox.Leave += new EventHandler(textBox_Leave);
            textBox.Enter += new EventHandler(textBox_Enter);
            textBox.TextChanged += new EventHandler(textBox_TextChanged);

            switch (_PanelPos)
            {
                case LkPanelPosition.ppNames: panelNames.Controls.Add(textBox); break;
                case LkPanelPosition.ppValues: panelValues.Controls.Add(textBox); break;
                default:
                    string sError = "Invalid LkPanelPosition Value";
                    Log_Error(sError);
                    MessageBox.Show(sError);
                    break;
            }


#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return textBox;
        }

        private void textBox_Leave(object sender, EventArgs e)
        {

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            Cursor oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            bool fComFailure = false;
            TextBox textBox = (TextBox)sender;
            LkUiTagDataControl LkUiTagTextBox = (LkUiTagDataControl)textBox.Tag;
            IDeviceParameter iDeviceParameter = LkUiTagTextBox._DeviceParameter;
            IParameterType parameterType = iDeviceParameter.Parameter.ParameterType;

            switch (parameterType.BaseType)
            {
                case EtecBaseType.etecBTStruct:
                case EtecBaseType.etecBTArray:
                // do nothing
                    break;
                case EtecBaseType.etecBTUnsigned:
                case EtecBaseType.etecBTSigned:

                    int nSubLen = Math.Min(parameterType.Name.Length, "Type_LFloat".Length);
                    string sSubLen = parameterType.Name.Substring(0, nSubLen);

                    switch (sSubLen)
                    {
                        case "Type_LFloat":

                            Union_Int32_float uniValue;
                            Union_Int32_float uniMinValue;
                            Union_Int32_float uniMaxValue;

                            uniValue    = new Union_Int32_float();
                            uniMinValue = new Union_Int32_float();
                            uniMaxValue = new Union_Int32_float();

                            uniMinValue.f32 = float.MinValue;
                            uniMaxValue.f32 = float.MaxValue;

                            try
                            {
                                string s = parameterType.Description;

                                string sMin = "";
                                string sMax = "";

                                // Description checks

								string[] sSplit = s.Split ('}');

								if (sSplit.GetLength (0) < 2)
									throw new Exception ("Invalid Min/Max String");

                                if (sSplit[0].IndexOf('{') < 0 || sSplit[1].IndexOf('{') < 0)
									throw new Exception ("Invalid Min/Max String Format");

                                sMin = sSplit[0].Substring (sSplit[0].IndexOf('{') + 1);
                                sMax = sSplit[1].Substring (sSplit[1].IndexOf('{') + 1);

                                // Convert 

								uniMinValue.n32 = Convert.ToInt32(sMin);
								uniMaxValue.n32 = Convert.ToInt32(sMax);
                            }

                            catch (Exception exc)
                            {
								MessageBox.Show("Error determining Min/Max Values!\r\n\r\n" + exc.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);	
							}

                            try
                            {
                                float fValue = Convert.ToSingle(textBox.Text);
                                // falscher Wert wurde eingegeben

                                if (fValue < uniMinValue.f32 || fValue > uniMaxValue.f32)
                                {
                                    throw new FormatException("Wertebereichsverletzung");
                                }

                                uniValue.f32 = fValue;
                            }
                            catch (FormatException)
                            {
                                // ungültiger Wert, Stand wird mitgeteilt
                                MessageBox.Show(lkUiPluginParameter.sMsgInvalidValue, lkUiPluginParameter.sCapAssocWarn, MessageBoxButtons.OK, MessageBoxIcon.Warning);

								uniValue.n32 = Convert.ToInt32(iDeviceParameter.Value);
								textBox.Text = string.Format("{0:G10}", uniValue.f32);  // Korrektur weil Double um 0.2 falsch berechnet wird (noch genauer untersuchen)
                                textBox.SelectAll();
                                textBox.Focus();
                            }

                            if (uniValue.n32 != Convert.ToInt32(iDeviceParameter.Value))
                            {
                                switch (CheckParameters(iDeviceParameter.Parameter))
                                {
                                    case DialogResult.Yes:					// wenn keine CO oder löschen erlaubt

                                        Log_Info("Keine verbundenen Objekte vorhanden oder löschen erlaubt");

                                        try
                                        {
                                            Log_Info("Vor Para speichern float");
                                            iDeviceParameter.Value = uniValue.n32;              // Wert in Datenbank schreiben
                                            Log_Info("Nach Para speichern");

                                            textBox.Text = string.Format("{0:G10}", uniValue.f32);  // Korrektur wegen Rundung auf 6 Nachkommastellen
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
                                                Log_Info("Vor Para speichern float 2. Versuch");
                                                iDeviceParameter.Value = uniValue.n32;              // Wert in Datenbank schreiben
                                                Log_Info("Nach Para speichern 2. Versuch");
                                                fComFailure = false;

                                                textBox.Text = string.Format("{0:G10}", uniValue.f32);  // Korrektur wegen Rundung auf 6 Nachkommastellen
                                            }
                                            catch (COMException ex)
                                            {
                                                Log_Error("ParameterValue schreiben erneut fehlgeschlagen, Name: " + iDeviceParameter.Name + " Value: " + iDeviceParameter.Value);
                                                MessageBox.Show("Error writing Database Value!\r\n\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
												uniValue = new Union_Int32_float();
												uniValue.n32 = Convert.ToInt32(iDeviceParameter.Value);
												textBox.Text = string.Format("{0:G10}", uniValue.f32);  // Korrektur wegen Rundung auf 6 Nachkommastellen
                                            }
                                        }

                                        if (iDeviceParameter.Parameter.DependentParameters.Count > 0 && fComFailure == false)
                                        {
                                            UpdateSelectedNode();
                                        }

                                        break;
                                    case DialogResult.No:					// wenn COs und keine Löschung erlaubt

                                        Log_Info("Verbundene Objekte vorhanden und löschen nicht erlaubt");

                                        uniValue = new Union_Int32_float();
                                        uniValue.n32 = Convert.ToInt32(iDeviceParameter.Value);
                                        textBox.Text = string.Format("{0:G10}", uniValue.f32);  // Korrektur wegen Rundung auf 6 Nachkommastellen
                                        break;
                                }
                            } // Value changed
                            break;

                        case "Type_SFloat":

                            KNXFloat float16CNV_value       = new KNXFloat();                   // eincodieren wegen Rundung auf 6 Nachkommastellen
							KNXFloat float16CNV_MinValue = new KNXFloat();
							KNXFloat float16CNV_MaxValue = new KNXFloat();

							float16CNV_MinValue.SetValue(float.MinValue);
							float16CNV_MaxValue.SetValue(float.MaxValue);

                            try
                            {
                                string s = parameterType.Description;

                                string sMin = "";
                                string sMax = "";

                                // Description checks

								string[] sSplit = s.Split ('}');

								if (sSplit.GetLength (0) < 2)
									throw new Exception ("Invalid Min/Max String");

                                if (sSplit[0].IndexOf('{') < 0 || sSplit[1].IndexOf('{') < 0)
									throw new Exception ("Invalid Min/Max String Format");

                                sMin = sSplit[0].Substring (sSplit[0].IndexOf('{') + 1);
                                sMax = sSplit[1].Substring (sSplit[1].IndexOf('{') + 1);

                                // Convert 

                                System.IFormatProvider formatProvider = new System.Globalization.CultureInfo("en-US", true);

                                float16CNV_MinValue.SetValue(Convert.ToSingle(sMin, formatProvider));                               // First try to Convert sMin string to floating point
                                float16CNV_MaxValue.SetValue(Convert.ToSingle(sMax, formatProvider));                               // First try to Convert sMax string to floating point
                            }

                            catch (Exception exc)
                            {
								MessageBox.Show("Error determining Min/Max Values!\r\n\r\n" + exc.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);	
							}

                            try
                            {
                                // Round output to 10 digit

                                double k = Convert.ToDouble(textBox.Text);
                                k = Math.Round(k, 10, MidpointRounding.AwayFromZero);

                                // Convert

                                float fValue = Convert.ToSingle (k);
                                textBox.Text = string.Format("{0:G10}", fValue);

                                float fMin1 = float16CNV_MinValue.GetFloat();
                                float fMax1 = float16CNV_MaxValue.GetFloat();

                                if (fValue < float16CNV_MinValue.GetFloat() || fValue > float16CNV_MaxValue.GetFloat())
                                {
                                    throw new FormatException("Wertebereichsverletzung");
                                }

                                float16CNV_value.SetValue(fValue);
                            }
                            catch (FormatException)
                            {
                                // ungültiger Wert, Stand wird mitgeteilt
                                MessageBox.Show(lkUiPluginParameter.sMsgInvalidValue, lkUiPluginParameter.sCapAssocWarn, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                float16CNV_value = new KNXFloat((ushort)Convert.ToInt16(iDeviceParameter.Value));
                                textBox.Text = string.Format("{0:G10}", float16CNV_value.GetFloat());  // Korrektur wegen Rundung auf 6 Nachkommastellen
                                textBox.SelectAll();
                                textBox.Focus();
                            }

                            ushort hUValue = float16CNV_value.GetEIS5();
                            short hIValue = (short)float16CNV_value.GetEIS5();

                            if (float16CNV_value.GetEIS5() != (ushort)Convert.ToInt16(iDeviceParameter.Value))
                            {
                                switch (CheckParameters(iDeviceParameter.Parameter))
                                {
                                    case DialogResult.Yes:					// wenn keine CO oder löschen erlaubt

                                        Log_Info("Keine verbundenen Objekte vorhanden oder löschen erlaubt");

                                        try
                                        {
                                            Log_Info("Vor Para speichern sfloat");
                                            iDeviceParameter.Value = (short)float16CNV_value.GetEIS5();              // Wert in Datenbank schreiben
                                            Log_Info("Nach Para speichern");

                                            float16CNV_value = new KNXFloat((ushort)Convert.ToInt16(iDeviceParameter.Value));

                                            textBox.Text = string.Format("{0:G10}", float16CNV_value.GetFloat());  // Korrektur wegen Rundung auf 6 Nachkommastellen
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
                                                Log_Info("Vor Para speichern sfloat 2. Versuch");
                                                iDeviceParameter.Value = (short)float16CNV_value.GetEIS5();              // Wert in Datenbank schreiben
                                                Log_Info("Nach Para speichern 2. Versuch");
                                                fComFailure = false;

                                                float16CNV_value = new KNXFloat((ushort)Convert.ToInt16(iDeviceParameter.Value));

                                                textBox.Text = string.Format("{0:G10}", float16CNV_value.GetFloat());  // Korrektur wegen Rundung auf 6 Nachkommastellen
                                            }
                                            catch (COMException ex)
                                            {
                                                Log_Error("ParameterValue schreiben erneut fehlgeschlagen, Name: " + iDeviceParameter.Name + " Value: " + iDeviceParameter.Value);
                                                MessageBox.Show("Error writing Database Value!\r\n\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                float16CNV_value = new KNXFloat();
                                                float16CNV_value.SetValue((UInt16)Convert.ToInt16(iDeviceParameter.Value));
                                                textBox.Text = string.Format("{0:G10}", float16CNV_value.GetFloat());  // Korrektur wegen Rundung auf 6 Nachkommastellen
                                            }
                                        }

                                        if (iDeviceParameter.Parameter.DependentParameters.Count > 0 && fComFailure == false)
                                        {
                                            UpdateSelectedNode();
                                        }

                                        break;
                                    case DialogResult.No:					// wenn COs und keine Löschung erlaubt

                                        Log_Info("Verbundene Objekte vorhanden und löschen nicht erlaubt");
                                        float16CNV_value = new KNXFloat();
                                        float16CNV_value.SetValue((UInt16)Convert.ToInt16(iDeviceParameter.Value));
                                        textBox.Text = string.Format("{0:G10}", float16CNV_value.GetFloat());  // Korrektur wegen Rundung auf 6 Nachkommastellen
                                        break;
                                }
                            } // Value changed
                            break;
                    }

                    break;

                case EtecBaseType.etecBTString:

                    if (textBox.Text != Convert.ToString(iDeviceParameter.Value))
                    {
                        switch (CheckParameters(iDeviceParameter.Parameter))
                        {
                            case DialogResult.Yes:					// wenn keine CO oder löschen erlaubt

                                Log_Info("keine verbundenen Objekte vorhanden oder löschen erlaubt");

                                try
                                {
                                    Log_Info("Vor Para speichern Text");
                                    iDeviceParameter.Value = textBox.Text;              // Wert in Datenbank schreiben
                                    Log_Info("Nach Para speichern");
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
                                        Log_Info("Vor Para speichern Text 2. Versuch");
                                        iDeviceParameter.Value = textBox.Text;              // Wert in Datenbank schreiben
                                        Log_Info("Nach Para speichern 2. Versuch");
                                        fComFailure = false;
                                    }
                                    catch (COMException ex)
                                    {
                                        Log_Error("ParameterValue schreiben erneut fehlgeschlagen, Name: " + iDeviceParameter.Name + " Value: " + iDeviceParameter.Value);
                                        MessageBox.Show("Error writing Database Value!\r\n\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        textBox.Text = Convert.ToString(iDeviceParameter.Value);
                                    }
                                }

                                if (iDeviceParameter.Parameter.DependentParameters.Count > 0 && fComFailure == false)
                                {
                                    UpdateSelectedNode();
                                }

                                break;
                            case DialogResult.No:					// wenn COs und keine Löschung erlaubt

                                Log_Info("Verbundene Objekte vorhanden und löschen nicht erlaubt");
                                textBox.Text = Convert.ToString(iDeviceParameter.Value);
                                break;
                        }
                    } // Value changed

                    break;
                case EtecBaseType.etecBTNone:
                    break;
                default:
					throw new Exception("Ungültiger EtecBaseType");
            }

            this.Cursor = oldCursor;

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        private void textBox_TextChanged(object sender, System.EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            Cursor oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            TextBox  textBox            = (TextBox)sender;
            LkUiTagDataControl LkUITagTextBox    = (LkUiTagDataControl)textBox.Tag;
            IDeviceParameter iDeviceParameter   = LkUITagTextBox._DeviceParameter;
            IParameterType parameterType        = iDeviceParameter.Parameter.ParameterType;

            uint nMaxPixelLength                = 0xFFFFFFFF;
            bool fMaxPixelLengthCalcError       = false;

            switch (parameterType.BaseType)
            {
                case EtecBaseType.etecBTUnsigned:
                case EtecBaseType.etecBTSigned:
                case EtecBaseType.etecBTStruct:
                case EtecBaseType.etecBTArray:
                    // do nothing
                    break;
                case EtecBaseType.etecBTString:

                    if (textBox.Text != Convert.ToString(iDeviceParameter.Value))
                    {

                        try
                        {
                            nMaxPixelLength = Convert.ToUInt32(parameterType.Description);
                            Log_Info("nMaxPixelLength: " + Convert.ToString(nMaxPixelLength) + " " + iDeviceParameter.Name + ", " + parameterType.Name);
                        }

                        catch (Exception exc)
                        {
                            Log_Warning("Pixellänge konnte nicht ermittelt werden, Name: " + iDeviceParameter.Name + ", " + parameterType.Name +", Info: " + exc.Message);
                            fMaxPixelLengthCalcError = true;
                        }

                        // wenn keine Fehler festgestellt wurden und nicht auf 0 gesetzt wurde

                        if (fMaxPixelLengthCalcError == false && nMaxPixelLength != 0)
                        {
                            if (CheckRealStrLen(textBox, nMaxPixelLength))
                            {
                            }
                            else
                            {
                                // Letzte Zeichenposition Entfernen, ggf. Tonausgabe, max. Stringlänge erreicht
                                textBox.Text = textBox.Text.Remove(textBox.Text.Length - 1, 1);
                                textBox.Select(textBox.Text.Length, 0);
                                Beep(440, 75);
                            }
                        }
                    } // Value ist verändert

                    break;

                case EtecBaseType.etecBTNone:
                    break;
                default:
					throw new Exception("Ungültiger EtecBaseType");
            }

            this.Cursor = oldCursor;

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        [DllImport("kernel32.dll", EntryPoint = "Beep")]
        static extern bool Beep(uint frequenz, uint millisekunden);

        private bool CheckRealStrLen(TextBox _textBox, uint _nLength)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif

            bool fSuccess = true;       // default = true -> TextLength OK

            // calculate starting point

            int nILength = 0;

            using Graphics xGraphics = _textBox.CreateGraphics();

            SizeF xSizeF = new SizeF(0, 0);

            using Font xFont = new Font(m_sFont, m_nFontSize);
            xSizeF = xGraphics.MeasureString(_textBox.Text, xFont);

            nILength = Convert.ToInt32(xSizeF.Width);
            
            if (nILength > _nLength)
            {
                fSuccess = false;
            }
			
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return fSuccess;
        }

        private bool CheckRealStrLen(string _sText, uint _nLength)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif

            bool fSuccess = true;       // default = true -> TextLength OK

            uint nWidth = 0;

			byte[] bArray   = System.Text.Encoding.Default.GetBytes(_sText);

			foreach(byte ch in bArray)
			{
                nWidth += GetPixelWidth(ch);
			}

            if (nWidth > _nLength)
            {
                fSuccess = false;
            }

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
			return fSuccess;
        }

        private uint GetPixelWidth(byte _ch)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            UInt32 nPixWidth = 0;

            byte hOffset = 0;
            byte hIndex = 0;

            byte j = _ch;

            switch (this.m_eCharSet)
            {
                case LkCharSet.cp1250_0:
                    nPixWidth = 7;
                    break;
                case LkCharSet.cp1250_1:
                    nPixWidth = 7;
                    break;
                case LkCharSet.cp1250_2:
                    nPixWidth = 7;
                    break;
                case LkCharSet.cp1251_0:
                    nPixWidth = 7;
                    break;
                case LkCharSet.cp1251_1:
                    nPixWidth = 7;
                    break;
                case LkCharSet.cp1251_2:
                    nPixWidth = 7;
                    break;
                case LkCharSet.cp1252_0:
                    nPixWidth = 7;
                    hOffset = ZeichensatzJungCP1252_0.Data[4];
                    hIndex = (byte)(((byte)(j - hOffset)) + 6);
                    nPixWidth = ZeichensatzJungCP1252_0.Data[hIndex];
                    break;
                case LkCharSet.cp1252_1:
                    hOffset = ZeichensatzJungCP1252_1.Data[4];
                    hIndex = (byte)(((byte)(j - hOffset)) + 6);
                    nPixWidth = ZeichensatzJungCP1252_1.Data[hIndex];
                    break;
                case LkCharSet.cp1252_2:
                    hOffset = ZeichensatzJungCP1252_2.Data[4];
                    hIndex = (byte)(((byte)(j - hOffset)) + 6);
                    nPixWidth = ZeichensatzJungCP1252_2.Data[hIndex];
                    break;
                case LkCharSet.cpUnknown:
                    nPixWidth = 7;      // average
                    break;
                default:
                    break;
            }

            nPixWidth     += 1;     // Spatial around char

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return nPixWidth;
        }


        private bool UpdateCharSetInfo(IDeviceParameter _parameter)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            m_nFontSize = 12;

            bool fSuccess = false;

            IParameterType parameterType = _parameter.Parameter.ParameterType;

            if (parameterType.BaseType == EtecBaseType.etecBTString)
            {
                int nSubLen = Math.Min(parameterType.Name.Length, "Type_LFloat".Length);
                string sSubLen = parameterType.Name.Substring(0, nSubLen);

                switch (sSubLen)
                {
                    case "Type_Text0_":
                        m_sFont = "Jung";
                        m_nFontSize = 12;
                        break;
                    case "Type_Text1_":
                        m_sFont = "Jung";
                        m_nFontSize = 10;
                        break;
                    case "Type_Text2_":
                        m_sFont = "Jung";
                        m_nFontSize = 10;
                        break;
                    default:
                        m_sFont = "Jung";
                        m_nFontSize = 12;
                        break;
                }
            }

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return fSuccess;
        }

        private void textBox_Enter(object sender, EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            TextBox textBox = (TextBox)sender;
            LkUiTagDataControl LkUiTagTextBox = (LkUiTagDataControl)textBox.Tag;
            IDeviceParameter iDeviceParameter = LkUiTagTextBox._DeviceParameter;
            bool fSuccess = true;

            DisplayHelp(iDeviceParameter);

            fSuccess = UpdateCharSetInfo(iDeviceParameter);

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        /// <summary>
        /// Erzeugt eine Combobox für die Anzeige im Parameterbereich
        /// </summary>
        /// <param name="_PanelPos">Position der Combobox</param>
        /// <param name="_parameter">ETS-Parameter welcher wiedergespiegelt werden soll</param>
        /// <param name="_nIndex">TAB-Index des Controls</param>
        /// <returns>fertig erzeugte ComboBox</returns>
        public ComboBox CreateComboBox(LkPanelPosition _PanelPos, ref IDeviceParameter _parameter, int _nIndex)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            ParameterType parameterType = _parameter.Parameter.ParameterType;

            System.Drawing.Size size = new Size(0, 0);          // need measures of combobox
            System.Drawing.Size size2 = new Size(0, 0);         // need measures of label

            object oDispValue;
            int nAnzItems = 0;

            ComboBox comboBox = new System.Windows.Forms.ComboBox();

            ArrayList alEnumValues = new ArrayList();
            Log_Info("Parametertyp: " + parameterType.Name);

            foreach (IParameterEnumValue enumValue in parameterType.ParameterEnumValues)
            {
                alEnumValues.Add(enumValue);
                Log_Info(enumValue.DisplayedValue);
            }

            alEnumValues.Sort(new LkIUiEnumSortLess());

            Log_Info("Sortiert: ");

            foreach (IParameterEnumValue enumValue in alEnumValues)
            {
                if (!(_parameter.Value is System.DBNull))
                {
                    oDispValue = enumValue.DisplayedValue;
                    Log_Info(enumValue.DisplayedValue);

                    comboBox.Items.Add(oDispValue);
                    nAnzItems++;

                    if (Convert.ToInt32(_parameter.Value) == enumValue.RealValue)
                    {
                        comboBox.Text = enumValue.DisplayedValue;
                        comboBox.SelectedItem = oDispValue;
                    }
                }
                else
                    comboBox.Text = "####";
            }

            comboBox.BackColor = System.Drawing.SystemColors.Info;
            comboBox.Dock = System.Windows.Forms.DockStyle.Top;
            comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            comboBox.Tag = new LkUiTagDataControl(_parameter);
            comboBox.TabIndex = _nIndex;

            if (_parameter.Parameter.LowAccess == EtecParameterAccessRight.etecPAReadOnly)
            {
                comboBox.Enabled = false;
            }

            comboBox.Leave += new EventHandler(comboBox_Leave);
            comboBox.Enter += new EventHandler(comboBox_Enter);
            comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);

            switch (_PanelPos)
            {
                case LkPanelPosition.ppNames: panelNames.Controls.Add(comboBox); break;
                case LkPanelPosition.ppValues: panelValues.Controls.Add(comboBox); break;
                default:
                    string sError = "Invalid LkPanelPosition Value";
                    Log_Error(sError);
                    MessageBox.Show(sError);
                    break;
            }

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return comboBox;
        }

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

                string s = System.Convert.ToString(comboBox.SelectedItem);

                bool fChanged = false;

                foreach (IParameterEnumValue enumValue in parameterType.ParameterEnumValues)
                {
                    // wenn der aktuelle Wert gefunden wurde

                    if (s == enumValue.DisplayedValue)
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

                                            foreach (IParameterEnumValue enumValue2 in parameterType.ParameterEnumValues)
                                            {
                                                if (Convert.ToInt32(iDeviceParameter.Value) == enumValue2.RealValue)
                                                {
                                                    object oi = enumValue2.DisplayedValue;
                                                    comboBox.Text = enumValue2.DisplayedValue;
                                                    comboBox.SelectedItem = oi;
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

                                    foreach (IParameterEnumValue enumValue2 in parameterType.ParameterEnumValues)
                                    {
                                        if (Convert.ToInt32(iDeviceParameter.Value) == enumValue2.RealValue)
                                        {
                                            object oi = enumValue2.DisplayedValue;
                                            comboBox.Text = enumValue2.DisplayedValue;
                                            comboBox.SelectedItem = oi;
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

        private bool ggfsResetDependendParameters(IDeviceParameter _parameter)
        {
            #if DEBUG
                Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
            #endif

			bool fSuccess = false;

            // Parameter auf die ein Type_UI_Dependent zeigt, also Auswahlparameter mit Schalter

            int nSubLen = Math.Min (_parameter.Parameter.ParameterType.Name.Length,"Type_UI_Dependent".Length);
            string sSubLen = _parameter.Parameter.ParameterType.Name.Substring(0,nSubLen);
                 
            if (sSubLen == "Type_UI_Dependent")
            {
                // Para mit Type_UI_Dependent gefunden, nun nach Type_UI_Freigabe suchen

				foreach (IUIParameter uiParameter in _theDevice.ApplicationProgram.UIParameters)
				{
					if (uiParameter.ParameterType != null)
					{
						if (uiParameter.ParameterType.Name == "Type_UI_Freigabe")
						{
							// Type_UI_Freigabe gefunden, nun nach mit Wert im Feld default gesuchten DisplayOrder

							if (Convert.ToInt32(uiParameter.DefaultValue) == _parameter.Parameter.DisplayOrder)
                            {
                                fSuccess = true;

								if (CheckForExternVisibility(uiParameter) == false)
								{
                                    ggfsResetAllSubParameters(uiParameter);
								}
							}
						}
					}
				}

            } // Type_UI_Dependent

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
	        return fSuccess;

        }
        private void ggfsResetAllSubParameters(IUIParameter _UIPara)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif

			Log_Info("StartParameter: " + Convert.ToString(_UIPara.DisplayOrder) + " "+ Convert.ToString(_UIPara.UniqueNumber) + " "+ _UIPara.Name);

			foreach (IUIParameter uiPara in _UIPara.DependentParameters)
			{
                Log_Info("Parameter: " + Convert.ToString(uiPara.DisplayOrder) + " " + Convert.ToString(uiPara.UniqueNumber) + " " + uiPara.Name);

                string sKey = uiPara._Key;
                IDeviceParameter iDeviceParameter = GetDeviceParameterFromKey(sKey,_theDevice.DeviceParameters);

				if (iDeviceParameter.Value != uiPara.DefaultValue)
				{
					iDeviceParameter.Value = uiPara.DefaultValue;
				}

                ggfsResetAllSubParameters(uiPara);
            }
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
		}

        private decimal Abs2Proz(decimal dValue)
        {
            double dInResult = Convert.ToDouble((((dValue * 100) + 50) / 255));
            return Convert.ToDecimal(System.Math.Floor(dInResult));
        }


        private decimal Proz2Abs(decimal dValue)
        {
            double dInResult = Convert.ToDouble((((dValue * 255) + 50) / 100));
            return Convert.ToDecimal(System.Math.Floor(dInResult));
        }

        /// <summary>
        /// Erzeugt eine NumbericUpDown-Box für die Anzeige im Parameterbereich
        /// </summary>
        /// <param name="_PanelPos">Position der NumbericUpDown-Box</param>
        /// <param name="_parameter">ETS-Parameter welche widergespiegelt werden soll</param>
        /// <param name="_nIndex">TAB-Index des Controls</param>
        /// <returns>fertig erzeugte NumericUpDown-Box</returns>
        public NumericUpDown CreateNumericUpDown(LkPanelPosition _PanelPos, ref IDeviceParameter _parameter, int _nIndex)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            ParameterType parameterType = _parameter.Parameter.ParameterType;

            int nSubLen = Math.Min(parameterType.Name.Length, "Type_Prozent_0...255".Length);
            string sSubLen = parameterType.Name.Substring(0, nSubLen);

            NumericUpDown numericUpDown = new System.Windows.Forms.NumericUpDown();

            numericUpDown.BackColor = System.Drawing.SystemColors.Info;
            numericUpDown.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            numericUpDown.Dock = System.Windows.Forms.DockStyle.Top;
            numericUpDown.TabIndex = _nIndex;

            if (_parameter.Parameter.LowAccess == EtecParameterAccessRight.etecPAReadOnly)
            {
                numericUpDown.ReadOnly = true;
                numericUpDown.Enabled = false;
            }

            if (!(parameterType.MinimumValue is System.DBNull))
            {
                if (sSubLen == "Type_Prozent_0...255")
                {
                    numericUpDown.Minimum = Abs2Proz(Convert.ToDecimal(parameterType.MinimumValue));
                }
                else
                {
                    numericUpDown.Minimum = Convert.ToDecimal(parameterType.MinimumValue);
                }
            }
            else
            {
                string sWarning = "No MinimumValue defined. Assuming 0.\r\n\r\nParameterName: " + _parameter.Name + "\r\n\r\nParameterType: " + parameterType.Name;
                Log_Warning(sWarning);
                MessageBox.Show(sWarning, "Reading database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                numericUpDown.Minimum = Convert.ToDecimal(0);
            }

            if (!(parameterType.MaximumValue is System.DBNull))
            {
                if (sSubLen == "Type_Prozent_0...255")
                {
                    numericUpDown.Maximum = Abs2Proz(Convert.ToDecimal(parameterType.MaximumValue));
                }
                else
                {
                    numericUpDown.Maximum = Convert.ToDecimal(parameterType.MaximumValue);
                }
            }
            else
            {
                string sWarning = "No MaximumValue defined. Assuming 0.\r\n\r\nParameterName: " + _parameter.Name + "\r\n\r\nParameterType: " + parameterType.Name;
                Log_Warning(sWarning);
                MessageBox.Show(sWarning, "Reading database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                numericUpDown.Maximum = Convert.ToDecimal(0);
            }

            if (!(_parameter.Value is System.DBNull))
            {
                if (sSubLen == "Type_Prozent_0...255")
                {
                    numericUpDown.Value = Abs2Proz(Convert.ToDecimal(_parameter.Value));
                }
                else
                {
                    numericUpDown.Value = Convert.ToDecimal(_parameter.Value);
                }
            }
            else
            {
                string sWarning = "No Value defined. Assuming 0.\r\n\r\nParameterName: " + _parameter.Name + "\r\n\r\nParameterType: " + parameterType.Name;
                Log_Warning(sWarning);
                MessageBox.Show(sWarning, "Reading database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                numericUpDown.Value = Convert.ToDecimal(0);
            }

            numericUpDown.Tag = new LkUiTagDataControl(_parameter);
            numericUpDown.Leave+=new EventHandler(numericUpDown_Leave);
            numericUpDown.Enter += new EventHandler(numericUpDown_Enter);


            switch (_PanelPos)
            {
                case LkPanelPosition.ppNames: panelNames.Controls.Add(numericUpDown); break;
                case LkPanelPosition.ppValues: panelValues.Controls.Add(numericUpDown); break;
                default:
                    string sError = "Invalid LkPanelPosition Value";
                    Log_Error(sError);
                    MessageBox.Show(sError);
                    break;
            }

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return numericUpDown;
        }

        private void numericUpDown_Leave(object sender, EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            Cursor oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            bool fComFailure = false;

            NumericUpDown numericUpDown = (NumericUpDown)sender;
            LkUiTagDataControl LkUiTagNUpDown = (LkUiTagDataControl)numericUpDown.Tag;
            IDeviceParameter iDeviceParameter = LkUiTagNUpDown._DeviceParameter;
            ParameterType parameterType = iDeviceParameter.Parameter.ParameterType;

            decimal dValue = 0;

            int nSubLen = Math.Min(parameterType.Name.Length, "Type_Prozent_0...255".Length);
            string sSubLen = parameterType.Name.Substring(0, nSubLen);

            if (sSubLen == "Type_Prozent_0...255")
            {
                dValue = Proz2Abs(numericUpDown.Value);
            }
            else
            {
                dValue = numericUpDown.Value;
            }

			dValue = Math.Round (dValue, 0, MidpointRounding.AwayFromZero);

			if (dValue != (iDeviceParameter.Value is System.DBNull ? 0 : Convert.ToDecimal(iDeviceParameter.Value)))
            {
                switch (CheckParameters(iDeviceParameter.Parameter))
                {
                    case DialogResult.Yes:					// wenn keine CO oder löschen erlaubt

                        Log_Info("keine verbundenen Objekte vorhanden oder löschen erlaubt");

                        try
                        {
                            Log_Info("Vor Para speichern numericUpDown");
                            iDeviceParameter.Value = dValue;                                // Wert in Datenbank schreiben
                            Log_Info("Nach Para speichern");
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
                                Log_Info("Vor Para speichern numericUpDown 2. Versuch");
                                iDeviceParameter.Value = dValue;                                // Wert in Datenbank schreiben
                                Log_Info("Nach Para speichern 2. Versuch");
                                fComFailure = false;
                            }
                            catch (COMException ex)
                            {
                                Log_Error("ParameterValue schreiben erneut fehlgeschlagen, Name: " + iDeviceParameter.Name + " Value: " + iDeviceParameter.Value);
                                MessageBox.Show("Error writing Database Value!\r\n\r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);

                                if (!(iDeviceParameter.Value is System.DBNull))
                                {
                                    if (sSubLen == "Type_Prozent_0...255")
                                    {
                                        numericUpDown.Value = Abs2Proz(Convert.ToDecimal(iDeviceParameter.Value));
                                    }
                                    else
                                    {
                                        numericUpDown.Value = Convert.ToDecimal(iDeviceParameter.Value);
                                    }
                                }
                                else
                                {
                                    string sWarning = "No Value defined. Assuming 0.\r\n\r\nParameterName: " + iDeviceParameter.Name + "\r\n\r\nParameterType: " + parameterType.Name;
                                    Log_Warning(sWarning);
                                    MessageBox.Show(sWarning, "Reading database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    numericUpDown.Value = Convert.ToDecimal(0);
                                }
                            }
                        }

                        if (iDeviceParameter.Parameter.DependentParameters.Count > 0 && fComFailure == false)
                        {
                            UpdateSelectedNode();
                        }

                        break;
                    case DialogResult.No:					// wenn COs und keine Löschung erlaubt

                        Log_Info("Verbundene Objekte vorhanden und löschen nicht erlaubt");

                        if (!(iDeviceParameter.Value is System.DBNull))
                        {
                            if (sSubLen == "Type_Prozent_0...255")
                            {
                                numericUpDown.Value = Abs2Proz(Convert.ToDecimal(iDeviceParameter.Value));
                            }
                            else
                            {
                                numericUpDown.Value = Convert.ToDecimal(iDeviceParameter.Value);
                            }
                        }
                        else
                        {
                            string sWarning = "No Value defined. Assuming 0.\r\n\r\nParameterName: " + iDeviceParameter.Name + "\r\n\r\nParameterType: " + parameterType.Name;
                            Log_Warning(sWarning);
                            MessageBox.Show(sWarning, "Reading database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            numericUpDown.Value = Convert.ToDecimal(0);
                        }

                        break;
                }
            }

            this.Cursor = oldCursor;

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        private void numericUpDown_Enter(object sender, EventArgs e)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            NumericUpDown numericUpDown = (NumericUpDown)sender;
            LkUiTagDataControl LkUiTagNUpDown = (LkUiTagDataControl)numericUpDown.Tag;
            IDeviceParameter iDeviceParameter = LkUiTagNUpDown._DeviceParameter;

            DisplayHelp(iDeviceParameter);

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
        }

        /// <summary>
        /// Erzeugt eine Trennzeile für PageOrders
        /// </summary>
        /// <param name="_parameter">ETS-Parameter welche als Text verwendet werden soll</param>
        /// <returns>Ok</returns>
        public bool CreateHeadLine(ref IDeviceParameter _parameter)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif


            CreateLabel(LkPanelPosition.ppValues, 20, ""); 
            CreateLabel(LkPanelPosition.ppNames, 20, _parameter);

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return true;
        }

        /// <summary>
        /// Erzeugt eine Zeile für die Anzeige im Tabellenbereich bestehend aus Text-Anzeige und Textboxeingabe
        /// </summary>
        /// <param name="_parameter">ETS-Parameter welcher in der Textbox angezeigt werden soll</param>
        /// <param name="_nIndex">TAB-Index des Controls</param>
        /// <returns>Ok</returns>
        public bool CreateTextBoxLine(ref IDeviceParameter _parameter, int _nIndex)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif

            TextBox txtBox = CreateTextBox(LkPanelPosition.ppValues, ref _parameter, _nIndex);
            CreateLabel(LkPanelPosition.ppNames, txtBox.Size.Height, _parameter);

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return true;
        }

        /// <summary>
        /// Erzeugt eine Zeile für die Anzeige im Tabellenbereich bestehend aus Text-Anzeige und Combobox
        /// </summary>
        /// <param name="_parameter">ETS-Parameter welche in der ComboBox angezeigt werden soll</param>
        /// <param name="_nIndex">TAB-Index des Controls</param>
        /// <returns>Ok</returns>
        public bool CreateComboBoxLine(ref IDeviceParameter _parameter, int _nIndex)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif

            ComboBox cBox = CreateComboBox(LkPanelPosition.ppValues, ref _parameter, _nIndex);

            Graphics testGraphicCombo = cBox.CreateGraphics();

            Log_Info("ComboBox DPIX = " + Convert.ToString(testGraphicCombo.DpiX));
            Log_Info("ComboBox DPIY = " + Convert.ToString(testGraphicCombo.DpiY));

            CreateLabel(LkPanelPosition.ppNames, cBox.Height, _parameter);

            Log_Info("ComboBox.Height = " + Convert.ToString(cBox.Height));

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif

            testGraphicCombo.Dispose();
            return true;
        }

        /// <summary>
        /// Erzeugt eine Zeile für die Anzeige im Tabellenbereich bestehend aus Text-Anzeige und NumericUpDown
        /// </summary>
        /// <param name="_parameter">ETS-Parameter welche in der NumericUpDown angezeigt werden soll</param>
        /// <param name="_nIndex">TAB-Index des Controls</param>
        /// <returns>Ok</returns>
        public bool CreateNumericUpDownLine(ref IDeviceParameter _parameter, int _nIndex)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif

            NumericUpDown nUpDown;
            nUpDown = CreateNumericUpDown(LkPanelPosition.ppValues, ref _parameter, _nIndex);
            CreateLabel(LkPanelPosition.ppNames, nUpDown.Size.Height, _parameter);

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return true;
        }

        /// <summary>
        /// Erzeugt eine Tabellenzeile anhand der Parameterdefinitionen
        /// </summary>
        /// <param name="_parameter">ETS-Parameter</param>
        /// <param name="_nIndex">TAB-Index des Controls</param>
        /// <returns>Ok</returns>
        public bool CreateLine(ref IDeviceParameter _parameter, int _nIndex)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            IParameterType parameterType = _parameter.Parameter.ParameterType;
            ParameterType databaseParameterType;

            int nSubLen;
            string sSubLen;

            switch (parameterType.BaseType)
            {
                case EtecBaseType.etecBTArray:
                case EtecBaseType.etecBTStruct:
                    CreateComboBoxLine(ref _parameter, _nIndex);
                    break;
                case EtecBaseType.etecBTUnsigned:
                case EtecBaseType.etecBTSigned:
                    databaseParameterType = _parameter.Parameter.ParameterType;
                    nSubLen = Math.Min(databaseParameterType.Name.Length, "Type_LFloat".Length);
                    sSubLen = databaseParameterType.Name.Substring(0, nSubLen);

                    switch (sSubLen)
                    {
                        case "Type_LFloat":
                        case "Type_SFloat":
                            CreateTextBoxLine(ref _parameter, _nIndex);
                            break;
                        default:
                            CreateNumericUpDownLine(ref _parameter, _nIndex);
                            break;
                    }
                    break;
                case EtecBaseType.etecBTString:
                    CreateTextBoxLine(ref _parameter, _nIndex);
                    break;
                case EtecBaseType.etecBTNone:
                    string sWarn = "Parametertype etecBTNone is not supported. ParameterName: " + _parameter.Name;
                    Log_Warning(sWarn);
                    break;
                default:
                    throw new Exception("Ungültiger EtecBaseType");
            }

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return true;
        }

        public bool CreatePictureLine(ref IDeviceParameter _parameter)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif

            PictureBox picBox = CreatePictureBox(LkPanelPosition.ppValues, Convert.ToString(_parameter.Parameter.DefaultValue));

            Graphics testGraphic = picBox.CreateGraphics();

            Log_Info("PictureBox DpiX: " + testGraphic.DpiX);
            Log_Info("PictureBox DpiY: " + testGraphic.DpiY);
            
            testGraphic.Dispose();

            CreateLabel(LkPanelPosition.ppNames, picBox.Height, _parameter);

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif

            return true;
        }

        public PictureBox CreatePictureBox(LkPanelPosition _ePanelPos, string _sName)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            PictureBox picBox = new System.Windows.Forms.PictureBox();

            picBox.BackColor = Color.Transparent;
            picBox.BorderStyle = BorderStyle.Fixed3D;
            picBox.Dock = DockStyle.Top;

            if (_sName != "")
            {
                string thisAssemblyFileName = this.GetType().Assembly.Location;

                string workingPath = Path.GetDirectoryName(thisAssemblyFileName);

                Image image;

                try
                {
                    image = Image.FromFile(Path.Combine(workingPath, _sName));
                    picBox.Image = image;
                }
                catch (OutOfMemoryException)
                {
                    image = imageListNodes.Images[0];       // Starticon wird geladen

                    string sWarning = "Unable to load picture\r\n\r\n" + workingPath + "\\" + _sName + "\r\n\r\nWrong type?";
                    MessageBox.Show(sWarning, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch (FileNotFoundException exp)
                {
                    image = imageListNodes.Images[0];       // Starticon wird geladen

                    string sWarning = "Unable to load picture\r\n\r\n" + exp.Message;
                    MessageBox.Show(sWarning, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                picBox.Image = image;
                picBox.Height = picBox.Image.Height + 4;
                picBox.Width = picBox.Image.Width + 4;

                Log_Info("image: Height: " + image.Height + " Width: " + image.Width);
                Log_Info("picbox: Height: " + picBox.Height + " Width: " + picBox.Width);
            }
            else
            {
                // leere picturebox der Grösse 20*20 anzeigen

                picBox.Size = new Size(20, 20);
            }

            switch (_ePanelPos)
            {
                case LkPanelPosition.ppNames:
                    panelNames.Controls.Add(picBox);
                    break;
                case LkPanelPosition.ppValues:
                    panelValues.Controls.Add(picBox);
                    break;
                default:
                    string sError = "Invalid LkPanelPosition Value";
                    Log_Error(sError);
                    MessageBox.Show(sError);
                    break;
            }

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif

            return picBox;
        }

        private bool CheckForExternVisibility(IUIParameter uiDbPara)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif
            Log_Info("Sichtbarkeitsparameter gefunden: Name: " + uiDbPara.Name + " DON: " + Convert.ToString(uiDbPara.DisplayOrder));

			IApplicationProgram iApplicationProgram = _theDevice.ApplicationProgram;
			UIParameters UIParams = iApplicationProgram.UIParameters;

            uint hDisplayOrder               = 0;
            uint hOperand                    = 0;
            LkVisibilityOperator eVisibility = LkVisibilityOperator.voEqual;

            bool fFound = false;
            bool fFreigabe = false;

            IDeviceParameters devParas = _theDevice.DeviceParameters;
            IDeviceParameter iDeviceParameter = null;

            hDisplayOrder               = Convert.ToUInt32(uiDbPara.DefaultValue);
		    int nFoundOp                = 0;
		    int nFoundOperand           = 0;
		    nFoundOp                    = Math.Max (uiDbPara.Description.Trim()    .IndexOf(' ') ,0);
		    nFoundOperand	            = uiDbPara.Description.Trim()    .Length -  nFoundOp;
		    string sOp                  = (uiDbPara.Description.Trim()    .Substring(0, nFoundOp));
            string sOperand             = (uiDbPara.Description.Trim()    .Substring(nFoundOp, nFoundOperand));
			
            switch (sOp)
            {
                case "": eVisibility = LkVisibilityOperator.voEqual; break;
                case "==": eVisibility = LkVisibilityOperator.voEqual; break;
                case ">": eVisibility = LkVisibilityOperator.voGreater; break;
                case ">=": eVisibility = LkVisibilityOperator.voGreaterEqual; break;
                case "<": eVisibility = LkVisibilityOperator.voLess; break;
                case "<=": eVisibility = LkVisibilityOperator.voLessEqual; break;
                case "!=": eVisibility = LkVisibilityOperator.voNotEqual; break;
                default:
                    Log_Info("Ungültiger String für VisibilityOperator: " + sOp);
                    MessageBox.Show("Ungültiger String für VisibilityOperator" + sOp, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }

            hOperand                    = Convert.ToUInt32(sOperand);

            foreach (IUIParameter iUIPara in UIParams)
            {
                if (iUIPara.DisplayOrder == hDisplayOrder)
                {
                    string sKeyTemp = iUIPara._Key;
                    iDeviceParameter = GetDeviceParameterFromKey(sKeyTemp, devParas);

                    fFound = true;
                    break;
                } // displayorder found
            } // parameterliste durchsuchen

            if (fFound == false)
            {
                Log_Warning("Keinen korrespondierenden Parameter zum Sichtbarkeitsparameter gefunden");
            }
            else
            {
                if (iDeviceParameter != null)
                {
				    switch (eVisibility)
				    {
					    case LkVisibilityOperator.voEqual:		if (Convert.ToUInt32(iDeviceParameter.Value) == hOperand)	fFreigabe = true; break;
					    case LkVisibilityOperator.voGreater:		if (Convert.ToUInt32(iDeviceParameter.Value) > hOperand)	fFreigabe = true; break;
					    case LkVisibilityOperator.voGreaterEqual:	if (Convert.ToUInt32(iDeviceParameter.Value) >= hOperand)	fFreigabe = true; break;
					    case LkVisibilityOperator.voLess:			if (Convert.ToUInt32(iDeviceParameter.Value) < hOperand)	fFreigabe = true; break;
					    case LkVisibilityOperator.voLessEqual:	if (Convert.ToUInt32(iDeviceParameter.Value) <= hOperand)	fFreigabe = true; break;
					    case LkVisibilityOperator.voNotEqual:		if (Convert.ToUInt32(iDeviceParameter.Value) != hOperand)	fFreigabe = true; break;
					    default:
						    Log_Info("Ungültiger Enumwert für LkVisibilityOperator: " + Convert.ToString(eVisibility));
						    MessageBox.Show("Ungültiger Enumwert für LkVisibilityOperator" + Convert.ToString(eVisibility), "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
						    break;
				    } // switch
                } // list parameters
            }

#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
            return fFreigabe;
        }

        private void getSubParameters(UIParameters _UIParams, IUIParameter _uiPara, IDeviceParameters _DevParams, ref ArrayList _alPara)
        {
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
#endif

            foreach (IUIParameter uiTempPara in _uiPara.DependentParameters)
            {
                Log_Info("Prüfe: Name: " + uiTempPara.Name + " DON: " + Convert.ToString(uiTempPara.DisplayOrder));

                progressBarPara.Increment(1);

                if (uiTempPara.ParameterType.Name == "Type_UI_Freigabe")
                {
                    // das ist ein Schalter welcher andere Parameter deaktiviert

                    bool fDisabled = CheckForExternVisibility(uiTempPara);

                    if (fDisabled)
                    {
                        getSubParameters(_UIParams, uiTempPara, _DevParams, ref _alPara);
                    }
                }
                else
                {
                    if (uiTempPara.IsPageParameter == false)
                    {
                        if (uiTempPara.ParameterType.Name != "HelpPara")
                        {
                            string sKey = uiTempPara._Key;
                            IDeviceParameter iDeviceParameter = GetDeviceParameterFromKey(sKey, _DevParams);

                            if (iDeviceParameter.Visible == true)
                            {
                                if (uiTempPara.LowAccess == EtecParameterAccessRight.etecPAReadWrite || uiTempPara.LowAccess == EtecParameterAccessRight.etecPAReadOnly)
                                {
                                    int nActDON = uiTempPara.DisplayOrder;
                                    int nCnt = 0;
                                    bool fInserted = false;

                                    foreach (IUIParameter uiTempPara2 in _alPara)
                                    {
                                        if (nActDON > uiTempPara2.DisplayOrder)     // soll der Zeile an davorstehender Stelle eingefügt werden?
                                        {
                                            _alPara.Insert(nCnt, uiTempPara); fInserted = true;
                                            break;
                                        }

                                        nCnt++;
                                    }

                                    if (fInserted == false)
                                    {
                                        _alPara.Add(uiTempPara);
                                    }

                                }
                                getSubParameters(_UIParams, uiTempPara, _DevParams, ref _alPara);
                            } // if device visible
                        }

                    }
                }
            }
#if DEBUG
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
#endif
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

        private void panelParameters_SizeChanged(object sender, System.EventArgs e)
        {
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

        private void panelParameters_DoubleClick(object sender, EventArgs e)
        {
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

        // debug build
        /// <summary>
        /// Loggt eine Debuginformation wenn Debug gesetzt ist
        /// </summary>
        /// <param name="_sInfo">Im <B>Debugoutput</B> in Tracefile auszugebene Information</param>
        /// <returns>Nichts</returns>
        public void Log_Intern(string _sInfo)
        {
            System.Diagnostics.Debug.WriteLine(System.DateTime.Now.ToString("HH:mm:ss.fff ") + _sInfo);
        }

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

        private void BtnCreateHelp_Click(object sender, System.EventArgs e)
        {
            CreateHelpFileTemplate(m_nHelpFileVerschachtelungstiefe);
        }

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

                rNL = mydoc.GetElementsByTagName("RCS");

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

        private void buttonLDC_Click(object sender, EventArgs e)
        {
			// Base filepaths und -name

			string thisAssemblyFileName = this.GetType().Assembly.Location;
			string strSubFolder = Path.GetDirectoryName(thisAssemblyFileName);

			string _sFileName = strSubFolder + "\\" + "SystemtexteDeutsch.systemtext";

            // Open File dialog

            OpenFileDialog openFileDialog1 = new OpenFileDialog();

			openFileDialog1.InitialDirectory = strSubFolder;
            openFileDialog1.Filter = "system text files (*.systemtext)|*.systemtext";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;													// um Änderungen im Verzeichnis zu vermeiden

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
				_sFileName = openFileDialog1.FileName;

				formLDC.m_sFilenameText = _sFileName;
				formLDC.ShowDialog();
            }
        }
    }
}
