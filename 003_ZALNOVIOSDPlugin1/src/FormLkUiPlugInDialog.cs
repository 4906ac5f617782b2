/*
 * Loads one device's parameter database into the plug-in dialog and then shows the dialog modally.
 * StartForThisDevice stores the device, shows the start form with a progress bar and calls
 * ReadDatabase. ReadDatabase caches the device parameters and communication objects into sorted
 * buffers and can count and check the UI parameters or write an XML text dump. It then reads
 * layout and text settings from the top-level page with display order 10 and builds the tree from
 * the page with display order 100. StartForThisDevice then sizes and labels the window from the
 * settings that ReadDatabase filled into lkUiPluginParameter, and returns the dialog result.
 */
namespace ZALNOVIO.SDPlugin1 {
  using System;
  using EIBA.Interop.EtecDOM;
  using TSBaseTypes;
  using System.ComponentModel;
  using System.Drawing;
  using System.Diagnostics;
  using System.Windows.Forms;
  using System.IO;

  public partial class FormLkUiPlugInDialog : Form {
    // *********************************************
    public bool ReadDatabase() {
      // The method name for the log comes from a new StackFrame at run time, so the start and end
      // entries stay correct if the method is renamed.
      Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");

      IApplicationProgram theAP = null;
      RefUIParameters refTopLevelParameters = null;
      UIParameters UIParams = null;
      int nRootNodeIndex = 0;
      IUIParameter RootPara = null;

      theAP = _theDevice.ApplicationProgram;
      refTopLevelParameters = theAP.TopLevelParameters;
      UIParams = theAP.UIParameters;
      // Each phase of the read advances the shared start-form progress bar by 17;
      // StartForThisDevice resets the bar to 0 before the read and again afterwards.
      formStart.IncrementProgressBarStart(17);
      IDeviceParameters DeviceParams = null;
      Log_Info("Alle DeviceParameter cachen Start");
      DeviceParams = _theDevice.DeviceParameters;
      IDeviceParameter DevicePara = null;
      string sValueKey = "";
      object oIdx = null;
      int nCountDeviceParameters = DeviceParams.Count;
      Log_Info("DeviceParameters.Count: " + nCountDeviceParameters);
      // The buffer is cleared first, so a second read for the same dialog does not add every
      // device parameter twice.
      m_alBufferDeviceParameter.Clear();
      // The loop reads positions 1 through Count, boxing each index into an object because the
      // collection's indexer takes an object; null entries are skipped.
      for(int i = 1; i <= nCountDeviceParameters; i++) {
        oIdx = i;
        DevicePara = (IDeviceParameter)DeviceParams[oIdx];
        if (DevicePara != null) {
          sValueKey = DevicePara._Key;
          m_alBufferDeviceParameter.Add(new LkUiDeviceParameter(sValueKey, DevicePara));
        }
      }
      // The buffer is sorted only once, after it has been filled completely.
      m_alBufferDeviceParameter.Sort(new LkUiDeviceParameterSort());
      Log_Info("DeviceParameter gefunden: " + m_alBufferDeviceParameter.Count);
      Log_Info("Alle DeviceParameter cachen Ende");

      int nCountNodes = 0, nNotFound = 0;
      IDeviceParameter theDeviceObject = null;
      string sTextOutput = "", sString = "";
      IUIParameter pUIParameter1 = null, pUIParameter2 = null, pUIParameter3 = null, pUIParameter4 = null,pUIParameter5 = null, pUIParameter6 = null;
      String sName6 = "", sName5 = "", sName4 = "", sName3 = "", sName2 = "", sName1 = "", sXmlName = "";
      bool fAdd = false;
      String sXmlDump = "", sFileName = "",sFileExt= "", sCodeBegin = "", sCodeEnd = "";
      string sAppName;

      // Counting is optional; when m_fCheckDatabase is also set, each UI parameter's key is looked
      // up among the device parameters.
      if(m_fCountDatabase) {
        nCountNodes = 0;
        nNotFound = 0;
        Log_Info("Alle UIParameter prüfen Start");
        Log_Info("UIParams.Count: " + ((IUIParameters)UIParams).Count);
        foreach (IUIParameter UIPara in (IUIParameters)UIParams) {
          nCountNodes++;
          if(m_fCheckDatabase) {
            try {
              // The looked-up object is not used; the lookup serves only to see whether it throws,
              // and any exception is counted and logged as a key that was not found.
              theDeviceObject = ((IDeviceParameter)DeviceParams.GetObject(UIPara._Key));
            }
            catch(Exception) {
              nNotFound++;
              Log_Info(UIPara.DisplayOrder + "," + UIPara.get_Path(UIParams) + "," + UIPara.Name + ", nicht gefunden");
            }
          }
        }
        if(nNotFound > 0) Log_Info("Nicht gefundene DeviceParameter: " + nNotFound);
        Log_Info("UIParams gefunden: " + nCountNodes);
        Log_Info("Alle UIParameter prüfen Ende");

        // Example: 120 UI parameters against 118 device parameters shows the error box, but the
        // read then carries on.
        if(nCountNodes != nCountDeviceParameters) {
          Log_Info("Anzahl UIParameter != Anzahl DeviceParameter");
          sTextOutput = "Number of Database and Device Parameters is different\r\n\r\nCheck Your .vd4 file!" + "\r\n\r\nDatabase Parameters: " + nCountNodes + "\r\n\r\nDevice Parameters: " + nCountDeviceParameters;
          MessageBox.Show(sTextOutput, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      else Log_Info("UIParams.Count: Nicht gezählt");

      if(m_fMakeXmlDump) {
        sXmlDump = "";
        // The dump is written next to the assembly with its extension replaced, so Plugin.dll
        // becomes Plugin.ValTexte, and an existing file of that name is overwritten.
        sFileName = this.GetType().Assembly.Location;
        sFileExt = "ValTexte";
        sFileName = Path.ChangeExtension(sFileName, sFileExt);
        sName1 = "";
        sName2 = "";
        sName3 = "";
        sName4 = "";
        sName5 = "";
        sName6 = "";
        // The element that wraps all entries is named from the device type and version, with
        // spaces turned into underscores; if they convert to "12" and "1 0", the element is
        // App12_1_0.
        sAppName = "App" + Convert.ToString(theAP.DeviceType) + "_" + Convert.ToString(theAP.Version);
        sAppName = sAppName.Replace(" ", "_");
        sCodeBegin = "  <" + sAppName + ">";
        sCodeEnd = "  </" + sAppName + ">";

        sXmlDump += "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n";
        sXmlDump += "<SD>\r\n";
        sXmlDump += sCodeBegin;
        sXmlDump += "\r\n";
        foreach (IUIParameter UIPara in (IUIParameters)UIParams) {
          fAdd = false;
          // Only parameters of the three text types with a non-empty default value go into the
          // dump; all others are skipped.
          if (UIPara.ParameterType.Name == "Type_Text0_Zeile") {
            if(Convert.ToString(UIPara.DefaultValue) != "") fAdd = true;
          }
          if (UIPara.ParameterType.Name == "Type_Text1_Einheit") {
            if(Convert.ToString(UIPara.DefaultValue) != "") fAdd = true;
          }
          if (UIPara.ParameterType.Name == "Type_Text2_Status") {
            if(Convert.ToString(UIPara.DefaultValue) != "") fAdd = true;
          }

          if(fAdd) {
            // The names are reset for each entry, so a parameter with fewer ancestors does not
            // inherit names left over from the previous entry.
            sName1 = "";
            sName2 = "";
            sName3 = "";
            sName4 = "";
            sName5 = "";
            sName6 = "";
            // Up to six ancestors are walked, stopping at the first null parent; ancestors above
            // the sixth are not used.
            pUIParameter1 = UIPara.ParentParameter;
            if(pUIParameter1 != null) {
              sName1 = pUIParameter1.Name;
              pUIParameter2 = pUIParameter1.ParentParameter;
              if(pUIParameter2 != null) {
                sName2 = pUIParameter2.Name;
                pUIParameter3 = pUIParameter2.ParentParameter;
                if(pUIParameter3 != null) {
                  sName3 = pUIParameter3.Name;
                  pUIParameter4 = pUIParameter3.ParentParameter;
                  if(pUIParameter4 != null) {
                    sName4 = pUIParameter4.Name;
                    pUIParameter5 = pUIParameter4.ParentParameter;
                    if(pUIParameter5 != null) {
                      sName5 = pUIParameter5.Name;
                      pUIParameter6 = pUIParameter5.ParentParameter;
                      if(pUIParameter6 != null) {
                        sName6 = pUIParameter6.Name;
                      }
                    }
                  }
                }
              }
            }
            // Names are joined outermost first: a grandparent "Kanal A" over a parent "Wert 1"
            // gives "KanalAWert1", and the element becomes sKanalAWert1 once spaces, dots, commas,
            // hyphens and slashes are removed.
            sXmlName = sName6 + sName5 + sName4 + sName3 + sName2 + sName1;
            sXmlName = sXmlName.Replace(" ", "");
            sXmlName = sXmlName.Replace(".", "");
            sXmlName = sXmlName.Replace(",", "");
            sXmlName = sXmlName.Replace("-", "");
            sXmlName = sXmlName.Replace("/", "");

            // The name is made a valid XML name; the path and value are XML-escaped.
            sString = "    <s" + System.Xml.XmlConvert.EncodeLocalName(sXmlName) + " path=\"" + System.Security.SecurityElement.Escape(UIPara.get_Path(UIParams)) + "\" value=\"" + System.Security.SecurityElement.Escape(Convert.ToString(UIPara.DefaultValue)) + "\" />\r\n";
            sXmlDump += sString;
          }
        }
        sXmlDump += sCodeEnd;
        sXmlDump += "\r\n";
        sXmlDump += "</SD>\r\n";
        // The whole document is built in memory and written in one call, encoded as UTF-8 to match
        // the declaration in the header.
        System.Text.Encoding utf8 = System.Text.Encoding.GetEncoding("utf-8");
        System.IO.File.WriteAllText(sFileName, sXmlDump, utf8);
      }

      formStart.IncrementProgressBarStart(17);
      Log_Info("Alle DeviceObjekte cachen Start");
      IDeviceCommunicationObjects theDeviceCommObjects = null;
      theDeviceCommObjects = _theDevice.DeviceCommunicationObjects;
      int nCountObjects = theDeviceCommObjects.Count;
      string sCommObjKey = "";
      object oCommObjIdx = null;
      IDeviceCommunicationObject CommObject = null;
      // Communication objects are cached the same way as device parameters: the buffer is cleared,
      // filled from positions 1 through Count without null entries, then sorted once.
      m_alBufferDeviceObjects.Clear();
      for(int i = 1; i <= nCountObjects; i++) {
        oCommObjIdx = i;
        CommObject = (IDeviceCommunicationObject)theDeviceCommObjects[oCommObjIdx];
        if(CommObject != null) {
          sCommObjKey = CommObject._Key;
          m_alBufferDeviceObjects.Add(new LkUiDeviceObject(sCommObjKey, CommObject));
        }
      }
      m_alBufferDeviceObjects.Sort(new LkUiDeviceObjectSort());
      Log_Info("DeviceObjekte gefunden: " + m_alBufferDeviceObjects.Count);
      Log_Info("Alle DeviceObjekte cachen Ende");

      formStart.IncrementProgressBarStart(17);
      // The device parameters are fetched again before the settings pass; DevicePara below is
      // resolved through GetDeviceParameterFromKey rather than the sorted buffer.
      DeviceParams = _theDevice.DeviceParameters;
      string sKeyValue = "";
      string TextNoParameter = "";
      string TextNoParameter1 = "";
      string sMsgAssocOFF = "";
      string sMsgAssocEachOFF = "";
      string sMsgAssocAll = "";
      string sMsgAssocAllOFF = "";
      string sMsgResetONAll = "";
      string sMsgResetEachOFF = "";
      string sMsgResetEachON = "";
      string sMsgResetAllOFF = "";
      string sMsgResetAllON = "";
      string sMsgResetDelError = "";

      // These flags record which text parts were found, so a combined message is built only when
      // all of its parts exist.
      bool fTextNoParameter = false;
      bool fTextNoParameter1 = false;
      bool fMsgAssocOFF = false;
      bool fMsgAssocEachOFF = false;
      bool fMsgAssocAll = false;
      bool fMsgAssocAllOFF = false;
      bool fMsgResetONAll = false;
      bool fMsgResetEachOFF = false;
      bool fMsgResetEachON = false;
      bool fMsgResetAllOFF = false;
      bool fMsgResetAllON = false;
      bool fMsgResetDelError = false;

      // Only the first page parameter with display order 10 is read; the break after its
      // dependents ends the search.
      foreach (IUIParameter UIPara in refTopLevelParameters) {
        if (UIPara.IsPageParameter == true && UIPara.DisplayOrder == 10) {
          RootPara = UIPara;
          foreach(IUIParameter DepPara in UIPara.DependentParameters) {
            sKeyValue = DepPara._Key;
            DevicePara = GetDeviceParameterFromKey(sKeyValue, DeviceParams);
            // Display orders 11 to 20 and 39 take the device parameter's current value as a
            // number, while 21 to 38 and 40 take the dependent's description text; any other order
            // is ignored.
            switch(DepPara.DisplayOrder) {
              case 11:
                lkUiPluginParameter.nWindowWidth = Convert.ToInt32(DevicePara.Value);
                break;
              case 12:
                lkUiPluginParameter.nWindowHeight = Convert.ToInt32(DevicePara.Value);
                break;
              case 13:
                lkUiPluginParameter.nTreeRatio = Convert.ToInt32(DevicePara.Value);
                break;
              case 14:
                lkUiPluginParameter.nParameterRatio = Convert.ToInt32(DevicePara.Value);
                break;
              case 15:
                lkUiPluginParameter.nParaNameRatio = Convert.ToInt32(DevicePara.Value);
                break;
              case 16:
                // Only 0 and 1 are accepted; any other value shows a warning and turns column
                // resizing on.
                int nResizeParaColumn = Convert.ToInt32(DevicePara.Value);
                switch(nResizeParaColumn) {
                  case 0:
                  lkUiPluginParameter.fResizeParaColumns = false;
                  break;
                  case 1:
                  lkUiPluginParameter.fResizeParaColumns = true;
                  break;
                  default:
                  sTextOutput = "Invalid Parameter Value for ResizeParaColumns, assuming true";
                  Log_Warning(sTextOutput);
                  MessageBox.Show(sTextOutput, "Reading Database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  lkUiPluginParameter.fResizeParaColumns = true;
                  break;
                }
                break;
              case 17:
                lkUiPluginParameter.nMinNameColumnWidth = Convert.ToInt32(DevicePara.Value);
                break;
              case 18:
                lkUiPluginParameter.nMinValueColumnWidth = Convert.ToInt32(DevicePara.Value);
                break;
              case 19:
                // Only 0 and 1 are accepted; any other value shows a warning and makes the window
                // fixed in size.
                int nWindowSizable = Convert.ToInt32(DevicePara.Value);
                switch(nWindowSizable) {
                  case 0:
                  lkUiPluginParameter.fWindowSizable = false;
                  break;
                  case 1:
                  lkUiPluginParameter.fWindowSizable = true;
                  break;
                  default:
                  sTextOutput = "Invalid Parameter Value for WindowSizable, assuming false";
                  Log_Warning(sTextOutput);
                  MessageBox.Show(sTextOutput, "Reading Database", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                  lkUiPluginParameter.fWindowSizable = false;
                  break;
                }
                break;
              case 20:
                int nTreeViewSizable = Convert.ToInt32(DevicePara.Value);
                switch(nTreeViewSizable) {
                  case 0:
                  lkUiPluginParameter.fTreeViewSizable = false;
                  break;
                  case 1:
                  lkUiPluginParameter.fTreeViewSizable = true;
                  break;
                  default:
                  sTextOutput = "Invalid Parameter Value for TreeViewSizable, assuming true";
                  Log_Warning(sTextOutput);
                  MessageBox.Show(sTextOutput, "Reading Database", MessageBoxButtons.OK, MessageBoxIcon.Warning); ;
                  lkUiPluginParameter.fTreeViewSizable = false;
                  break;
                }
                break;
                case 21:
                // This text is the first half of the message shown when a node has no parameters;
                // order 22 supplies the second half.
                TextNoParameter = Convert.ToString(DepPara.Description);
                fTextNoParameter = true;
                break;
                case 22:
                TextNoParameter1 = Convert.ToString(DepPara.Description);
                fTextNoParameter1 = true;
                break;
                case 23:
                // The caption is stored directly, since it is a single text and needs no other
                // part.
                string sCapAssocWarn = Convert.ToString(DepPara.Description);
                lkUiPluginParameter.sCapAssocWarn = sCapAssocWarn;
                break;

                case 24:
                // Orders 24 to 27 are the four parts of the association warning, which is
                // assembled after the loop.
                sMsgAssocOFF = Convert.ToString(DepPara.Description);
                fMsgAssocOFF = true;
                break;
                case 25:
                sMsgAssocEachOFF = Convert.ToString(DepPara.Description);
                fMsgAssocEachOFF = true;
                break;
                case 26:
                sMsgAssocAll = Convert.ToString(DepPara.Description);
                fMsgAssocAll = true;
                break;
                case 27:
                sMsgAssocAllOFF = Convert.ToString(DepPara.Description);
                fMsgAssocAllOFF = true;
                break;

                case 34:
                string sCapResetWarn = Convert.ToString(DepPara.Description);
                lkUiPluginParameter.sCapResetWarn = sCapResetWarn;
                break;

                case 28:
                // Orders 28 to 33 are the six parts of the reset warning, which is assembled after
                // the loop.
                sMsgResetONAll = Convert.ToString(DepPara.Description);
                fMsgResetONAll = true;
                break;
                case 29:
                sMsgResetEachOFF = Convert.ToString(DepPara.Description);
                fMsgResetEachOFF = true;
                break;
                case 30:
                sMsgResetEachON = Convert.ToString(DepPara.Description);
                fMsgResetEachON = true;
                break;
                case 31:
                sMsgResetAllOFF = Convert.ToString(DepPara.Description);
                fMsgResetAllOFF = true;
                break;
                case 32:
                sMsgResetAllON = Convert.ToString(DepPara.Description);
                fMsgResetAllON = true;
                break;

                case 33:
                sMsgResetDelError = Convert.ToString(DepPara.Description);
                fMsgResetDelError = true;
                break;

                case 35:
                // Button captions are stored directly and are applied to the buttons by
                // StartForThisDevice.
                string sBtnOK = Convert.ToString(DepPara.Description);
                lkUiPluginParameter.sBtnOK = sBtnOK;
                break;
                case 36:
                string sBtnCancel = Convert.ToString(DepPara.Description);
                lkUiPluginParameter.sBtnCancel = sBtnCancel;
                break;
                case 37:
                string sBtnReset = Convert.ToString(DepPara.Description);
                lkUiPluginParameter.sBtnReset = sBtnReset;
                break;
                case 38:
                string sBtnHelp = Convert.ToString(DepPara.Description);
                lkUiPluginParameter.sBtnHelp = sBtnHelp;
                break;
                case 40:
                string sMsgInvalidValue = Convert.ToString(DepPara.Description);
                lkUiPluginParameter.sMsgInvalidValue = sMsgInvalidValue;
                break;
                case 39:
                // When this flag is 1, the device value is set back to 0 at once, so the one-time
                // initialisation runs only on this opening and not on later ones. While a dump is
                // made the initialisation is skipped, so the flag stays for a later opening.
                int nPlugInInit = Convert.ToInt32(DevicePara.Value);
                switch(nPlugInInit) {
                  case 0:
                  lkUiPluginParameter.fPlugInInit = false;
                  break;
                  case 1:
                  lkUiPluginParameter.fPlugInInit = true;
                  if (!m_fMakeXmlDump) DevicePara.Value = 0;
                  break;
                  default:
                  sTextOutput = "Invalid Parameter Value for PlugInInit, assuming false";
                  Log_Warning(sTextOutput);
                  MessageBox.Show(sTextOutput, "Reading Database", MessageBoxButtons.OK, MessageBoxIcon.Warning); ;
                  lkUiPluginParameter.fPlugInInit = false;
                  break;
                }
                break;
            }
          }
          break;
        }
      }
      // The parts are joined with single spaces, so "No parameters" and "available" become "No
      // parameters available"; if any part is missing, sNoParameter keeps the value it already
      // had.
      if(fTextNoParameter == true && fTextNoParameter1 == true) {
        lkUiPluginParameter.sNoParameter = TextNoParameter + " " + TextNoParameter1;
      }
      // All four association parts must be present, otherwise sMsgAssocWarn is left unchanged.
      if(fMsgAssocOFF == true && fMsgAssocEachOFF == true && fMsgAssocAll == true && fMsgAssocAllOFF == true) {
        lkUiPluginParameter.sMsgAssocWarn = sMsgAssocOFF + " " + sMsgAssocEachOFF + " " + sMsgAssocAll + " " + sMsgAssocAllOFF;
      }
      // All six reset parts must be present, otherwise sMsgResetWarn is left unchanged.
      if(fMsgResetONAll == true && fMsgResetEachOFF == true && fMsgResetEachON == true && fMsgResetAllOFF == true && fMsgResetAllON == true && fMsgResetDelError == true) {
        lkUiPluginParameter.sMsgResetWarn = sMsgResetONAll + " " + sMsgResetEachOFF + " " + sMsgResetEachON + " " + sMsgResetAllOFF + " " + sMsgResetAllON + " " + sMsgResetDelError;
      }

      // InitPlugin runs after every setting has been read, and the flag is cleared afterwards so
      // it runs once for this read; during a dump it is skipped.
      if (lkUiPluginParameter.fPlugInInit && !m_fMakeXmlDump) {
        InitPlugin();
        lkUiPluginParameter.fPlugInInit = false;
      }

      // The image index from the root's default value is capped: with 8 images the highest index
      // is 7, and a value of 9 falls back to image 0.
      nMaxImageIndex = imageListNodes.Images.Count - 1;
      formStart.IncrementProgressBarStart(17);
      int nImageIndexNode = 0;
      foreach (IUIParameter UIPara in refTopLevelParameters) {
        // Only the first page parameter with display order 100 becomes the root; the break after
        // building its tree ends the search.
        if (UIPara.IsPageParameter == true && UIPara.DisplayOrder == 100) {
          m_UIRootPara = UIPara;
          Log_Info("Rootknoten gefunden Name: " + UIPara.Name + " DON: " + Convert.ToString(UIPara.DisplayOrder));
          // The root node's text joins the device's individual address, description and name with
          // spaces.
          m_rootNode = new TreeNode(_theDevice.IndividualAddressText + " " + _theDevice.Description + " " + _theDevice.Name);
          // The tag keeps the root's unique number, key, name and description so later handlers
          // can get the parameter from the node.
          m_rootNode.Tag = new LkUiTagDataNode(false, UIPara.UniqueNumber, UIPara._Key, UIPara.Name, UIPara.Description);
          nImageIndexNode = Convert.ToInt32(UIPara.DefaultValue);
          if (nImageIndexNode > nMaxImageIndex) {
            nImageIndexNode = 0;
          }
          m_rootNode.ImageIndex = nImageIndexNode;
          m_rootNode.SelectedImageIndex = nImageIndexNode;
          treeViewParameter.Nodes.Add(m_rootNode);
          nRootNodeIndex++;
          formStart.IncrementProgressBarStart(17);
          // BuildTree fills the nodes below the root, starting at level 1, from the same UI
          // parameter collection.
          BuildTree(UIPara, m_rootNode, UIParams, 1);
          if (m_rootNode != null) {
            m_rootNode.Expand();
            treeViewParameter.SelectedNode = m_rootNode;
          }
          break;
        }
      }
      // The channel parameter list is filled only after the tree has been built.
      FillChannelParameterList();
      sDeviceName = _theDevice.Name;
      Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
      return true;
    }

    // ****************************************************
    public DialogResult StartForThisDevice(IDevice theDevice) {
      Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
      // The device is handed to formLDC as well, so both forms work on the same device.
      _theDevice = theDevice;
      formLDC._theDevice = theDevice;
      // These two flags are reset on every opening, before any data is read.
      m_fPicBoxWorkaround = true;
      m_fTableBefore = false;

      bool fTimeControl = false; 
      if(fTimeControl) {
        Log_Info("Benutzungszeitraumüberprüfung aktiv");
        string sProductName = FileVersionInfo.GetVersionInfo(this.GetType().Assembly.Location).ProductName;
        DateTime dNow = DateTime.Now;
        DateTime dEnd = new DateTime(2013, 09, 02, 23, 59, 59);
        Log_Info("Jetztzeit:  " + dNow.ToString("dd.MM.yyyy, HH:mm:ss.fff "));
        Log_Info("Ablaufzeit: " + dEnd.ToString("dd.MM.yyyy, HH:mm:ss.fff "));
        TimeSpan dRuntime = dEnd - dNow;
        long nRuntime = Convert.ToInt64(Math.Floor(dRuntime.TotalDays));

        if(dNow > dEnd) {
          MessageBox.Show("Der Benutzungszeitraum der Software\r\nist vor " + Math.Abs(nRuntime) + " Tagen, am " + dEnd.ToString("dd.MM.yyyy") + " abgelaufen", sProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende wegen Benutzungszeitraumüberschreitung");
          Debug.Flush();
          Trace.Flush();
          return System.Windows.Forms.DialogResult.OK;
        }
        MessageBox.Show("Der Benutzungszeitraum der Software\r\nendet in " + nRuntime + " Tagen, am " + dEnd.ToString("dd.MM.yyyy") , sProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        Log_Info("Der Benutzungszeitraum der Software endet in " + nRuntime + " Tagen, am " + dEnd.ToString("dd.MM.yyyy"));
      }
      // The start form is shown and refreshed before the read, so its progress bar is visible
      // while the read runs.
      formStart.SetProgressBarStart(0);
      formStart.Show();
      formStart.Refresh();
      if (ReadDatabase()) {
        formStart.IncrementProgressBarStart(17);
        this.Text = formStart.m_sVersion;
        // The window size comes straight from display orders 11 and 12 of the settings page.
        this.Height = lkUiPluginParameter.nWindowHeight;
        this.Width = lkUiPluginParameter.nWindowWidth;
        if (lkUiPluginParameter.fWindowSizable) {
          FormBorderStyle = FormBorderStyle.Sizable;
        }
        else {
          FormBorderStyle = FormBorderStyle.FixedSingle;
        }
        // The tree takes its share of the width as a percentage: a width of 800 with nTreeRatio 30
        // gives 240 pixels.
        panelTree.Width = Convert.ToInt32(Width * (lkUiPluginParameter.nTreeRatio / 100f));
        // The help panel gets what the parameter area leaves over: a height of 600 with
        // nParameterRatio 70 gives 600 × 0.30 = 180 pixels.
        panelHelp.Height = Convert.ToInt32(Height * ((100f - lkUiPluginParameter.nParameterRatio) / 100f));
        panelNames.Width = lkUiPluginParameter.nMinNameColumnWidth;
        // The value column fills the room beside the names but never drops below its minimum: 500
        // − 200 gives 300 against a minimum of 250, so 300; with a minimum of 350 it is 350.
        int nMaxNameWidth = panelParameters.Width - panelNames.Width;
        int nMaxValueWidth = lkUiPluginParameter.nMinValueColumnWidth;
        panelValues.Width = Math.Max(nMaxNameWidth, nMaxValueWidth);
        // The value panel is placed directly to the right of the name panel, at the top.
        panelValues.Location = new Point(panelNames.Width, 0);
        if (lkUiPluginParameter.fTreeViewSizable) {
          splitterTree.Enabled = true;
        }
        else {
          splitterTree.Enabled = false;
        }
        // The texts read from the settings page replace the designer texts on the label and
        // buttons.
        labelNoParameter.Text = lkUiPluginParameter.sNoParameter;
        buttonOK.Text = lkUiPluginParameter.sBtnOK;
        buttonCancel.Text = lkUiPluginParameter.sBtnCancel;
        buttonStandard.Text = lkUiPluginParameter.sBtnReset;
        buttonHelp.Text = lkUiPluginParameter.sBtnHelp;
      }
      else {
        Text = "Error reading Database";
      }

      // The start form is hidden and its bar reset before ShowDialog, which blocks until the user
      // closes the dialog.
      formStart.Hide();
      formStart.SetProgressBarStart(0);
      DialogResult dialogResult = ShowDialog();
      Log_Info("ReturnValue: " + dialogResult);
      Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
      return dialogResult;
    }
  }
}
