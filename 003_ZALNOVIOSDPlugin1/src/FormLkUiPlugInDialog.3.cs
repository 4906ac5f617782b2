/*
 * Builds the rows of a parameter dialog and keeps device parameters in step with what the user
 * edits. Each line-building method adds an editing control to panelValues and passes that
 * control's height on to a label it adds to panelNames, choosing the control from the parameter
 * type's base type and name. Numeric fields keep their device parameter in the control's Tag, so
 * the Enter handler can show help and the Leave handler can write a changed value back after
 * confirmation, retrying once on a COM failure. Types whose name starts with
 * "Type_Prozent_0...255" are shown in percent and stored as 0..255 through Abs2Proz and Proz2Abs.
 * Visibility rules held by "Type_UI_Freigabe" UI parameters, evaluated in
 * CheckForExternVisibility, decide which dependents getSubParameters collects and which
 * sub-parameters are put back to their defaults.
 */
namespace ZALNOVIO.SDPlugin1
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using EIBA.Interop.EtecDOM;
    using ZALNOVIO.SRF50Plugin0;

    public partial class FormLkUiPlugInDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true when the parameter's type name starts with "Type_UI_Dependent" and at least
        /// one "Type_UI_Freigabe" UI parameter names it as its controlling parameter, that is, has
        /// a DefaultValue equal to its DisplayOrder. Every such block is checked, not only the
        /// first one. Each block whose rule now evaluates to hidden has its whole sub-tree reset to
        /// defaults. A parameter of another type, or one no block refers to, returns false and
        /// changes nothing.
        /// </summary>
        private bool ggfsResetDependendParameters(
            EIBA.Interop.EtecDOM.IDeviceParameter _parameter
            )
        {
            // Start and end of each method here are logged with the method name taken from the
            // current stack frame.
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
            bool bReturn = false;
            // Cutting the name to at most the prefix length keeps Substring from throwing on short
            // names and turns the test into a prefix match: "Type_UI_Dependent_A" matches, while
            // "Type_UI" is cut to itself and does not.
            int nMin = Math.Min(
                _parameter.Parameter.ParameterType.Name.Length,
                "Type_UI_Dependent".Length
                );

            if (_parameter.Parameter.ParameterType.Name.Substring(
                0, nMin) == "Type_UI_Dependent")
            {
                bool bVisible;
                // All UI parameters of the application program are scanned, since several blocks
                // may depend on the same controlling parameter.
                foreach (EIBA.Interop.EtecDOM.IUIParameter uiDbPara in _theDevice.ApplicationProgram.UIParameters)
                {
                    if (uiDbPara.ParameterType.Name == "Type_UI_Freigabe")
                    {
                        // A block's DefaultValue holds the DisplayOrder of the parameter whose
                        // value decides its visibility, the same link CheckForExternVisibility
                        // follows; the conversion throws if that value cannot be turned into an
                        // integer.
                        if (System.Convert.ToInt32(uiDbPara.DefaultValue) ==
                            _parameter.Parameter.DisplayOrder)
                        {
                            // Set for every referring block, whether it turns out visible or
                            // hidden.
                            bReturn = true;
                            bVisible = CheckForExternVisibility(uiDbPara);


                            // Only a block that is now hidden is reset; a visible block keeps the
                            // values the user set beneath it.
                            if (!bVisible)
                            {
                                ggfsResetAllSubParameters(uiDbPara);
                            }
                            
                        }
                    }
                }
            }

            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
            return bReturn;
        }

        /// <summary>
        /// Walks the dependents of a UI parameter depth first and sets every device parameter met
        /// on the way to its UI parameter's DefaultValue, whatever that parameter's type. The walk
        /// stops only where a parameter has no dependents, so the dependency links must form a tree
        /// without cycles.
        /// </summary>
        private void ggfsResetAllSubParameters(
            EIBA.Interop.EtecDOM.IUIParameter _UIPara)
        {
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
            ///Sub-Parameter  finden
            Log_Info("StartParameter: " + System.Convert.ToString(_UIPara.DisplayOrder) +
                " " + System.Convert.ToString(_UIPara.UniqueNumber) + 
                " " + _UIPara.Name);
            foreach (EIBA.Interop.EtecDOM.IUIParameter uiDbPara in _UIPara.DependentParameters)
            {
                                Log_Info("Parameter: " + System.Convert.ToString(uiDbPara.DisplayOrder) +
                    " " + System.Convert.ToString(uiDbPara.UniqueNumber) + 
                    " " + uiDbPara.Name);
                string sParaKeyToSearch = uiDbPara._Key;
                // The UI parameter's _Key is used to find its counterpart among the device's
                // parameters.
                EIBA.Interop.EtecDOM.IDeviceParameter deviceParameter =
                    this.GetDeviceParameterFromKey(sParaKeyToSearch, this._theDevice.DeviceParameters);
                // A write happens only when the two values compare as different, so parameters
                // already at their default are not written again.
                if (deviceParameter.Value != uiDbPara.DefaultValue)
                {
                    deviceParameter.Value = uiDbPara.DefaultValue;
                }

                // The recursion follows the parent's own reset, so a sub-tree is cleared from the
                // top down.
                ggfsResetAllSubParameters(uiDbPara);

            }

            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
        }

        /// <summary>
        /// Turns a raw 0..255 value into a whole percent: 50 is added before dividing by 255, and
        /// the result is floored. For 255: (25500 + 50) / 255 = 100.19, giving 100. For 128: 12850
        /// / 255 = 50.39, giving 50. For 0 the result is 0.
        /// </summary>
        private decimal Abs2Proz(decimal dValue)
        {
            double lDummy = Convert.ToDouble((dValue * 100 + 50) / 255);
            return Convert.ToDecimal(Math.Floor(lDummy));
        }
        /// <summary>
        /// The reverse of Abs2Proz, from percent to raw 0..255, again adding 50 before the floor.
        /// For 50: (12750 + 50) / 100 = 128. For 100: 25550 / 100 = 255.5, giving 255. A round trip
        /// need not return the start value: raw 127 becomes 50 percent and then 128.
        /// </summary>
        private decimal Proz2Abs(decimal dValue)
        {
            double lDummy = Convert.ToDouble((dValue * 255 + 50) / 100);
            return Convert.ToDecimal(Math.Floor(lDummy));
        }
        /// <summary>
        /// Creates the numeric field for one parameter, fills its range and value from the
        /// parameter type and the device parameter, and adds it to the chosen panel. A missing
        /// minimum, maximum or value each logs a warning, shows a modal message box and falls back
        /// to 0. The field is returned even when the panel position is invalid; it is then in no
        /// panel.
        /// </summary>
        public NumericUpDown CreateNumericUpDown(
            LkPanelPosition _PanelPos,
            ref EIBA.Interop.EtecDOM.IDeviceParameter _parameter,
            int _nIndex)
        {
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
            EIBA.Interop.EtecDOM.ParameterType paraType =
                _parameter.Parameter.ParameterType;
            int nMin = Math.Min(
                paraType.Name.Length,
                "Type_Prozent_0...255".Length
                );

            // Equals the prefix for every type name that starts with it, so only the start of the
            // name selects percent display.
            string sShortTyp = paraType.Name.Substring(0, nMin);

            NumericUpDown numUpDown = new System.Windows.Forms.NumericUpDown();

            numUpDown.BackColor = System.Drawing.SystemColors.Info;
            numUpDown.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            numUpDown.Dock = System.Windows.Forms.DockStyle.Top;
            numUpDown.TabIndex = _nIndex;

            // Only a low access right of exactly read makes the field read-only; every other right
            // leaves it editable.
            if (_parameter.Parameter.LowAccess == EtecParameterAccessRight.etecAccessRead)
            {
                numUpDown.ReadOnly = true;
            }

            // Minimum and Maximum are set before Value because NumericUpDown throws when Value is
            // assigned outside that range; DBNull marks a limit that is not defined.
            if (paraType.MinimumValue != DBNull.Value)
            {
                // wenn ParameterType den Namen Type_Prozent_0...255 hat
                // Min- und MaxValue stehen in der Datenbank
                // MinimumValue = 0 und MaximumValue = 255

                if (sShortTyp == "Type_Prozent_0...255")
                {
                    // For the percent type, stored limits are scaled like values: a stored 255
                    // becomes 100, so the user edits 0..100.
                    numUpDown.Minimum = Abs2Proz(Convert.ToDecimal(paraType.MinimumValue));
                }
                else
                {
                    numUpDown.Minimum = Convert.ToDecimal(paraType.MinimumValue);
                }
            }
            else
            {
                string sMsg = 
                    "No MinimumValue defined. Assuming 0.\r\n\r\nParameterName: " + 
                    _parameter.Name + 
                    "\r\n\r\nParameterType: " + 
                    paraType.Name;
                this.Log_Warning(sMsg);
                System.Windows.Forms.MessageBox.Show(
                    sMsg,
                    "Reading database",
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Warning);
                numUpDown.Minimum = Convert.ToDecimal(0);
            }
            // The maximum follows the same percent scaling and the same fallback as the minimum.
            if (paraType.MaximumValue != DBNull.Value)
            {
                if (sShortTyp == "Type_Prozent_0...255")
                {
                    numUpDown.Maximum = Abs2Proz(Convert.ToDecimal(paraType.MaximumValue));
                }
                else
                {
                    numUpDown.Maximum = Convert.ToDecimal(paraType.MaximumValue);
                }
            }
            else
            {
                string sMsg =
                    "No MaximumValue defined. Assuming 0.\r\n\r\nParameterName: " +
                    _parameter.Name +
                    "\r\n\r\nParameterType: " +
                    paraType.Name;
                this.Log_Warning(sMsg);
                System.Windows.Forms.MessageBox.Show(
                    sMsg,
                    "Reading database",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
                // With no maximum the upper limit becomes 0, and NumericUpDown lowers any larger
                // Minimum to match. The Value assigned next must then not exceed 0, or it throws.
                numUpDown.Maximum = Convert.ToDecimal(0);
            }

            if (_parameter.Value != DBNull.Value)
            {
                if (sShortTyp == "Type_Prozent_0...255")
                {
                    // A stored raw 128 is shown as 50.
                    numUpDown.Value = Abs2Proz(Convert.ToDecimal(_parameter.Value));
                }
                else
                {
                    numUpDown.Value = Convert.ToDecimal(_parameter.Value);
                }
            }
            else
            {
                string sMsg = 
                    "No Value defined. Assuming 0.\r\n\r\nParameterName: " + 
                    _parameter.Name + 
                    "\r\n\r\nParameterType: " + 
                    paraType.Name;
                this.Log_Warning(sMsg);
                System.Windows.Forms.MessageBox.Show(
                    sMsg,
                    "Reading database",
                    System.Windows.Forms.MessageBoxButtons.OK, 
                    System.Windows.Forms.MessageBoxIcon.Warning);
                numUpDown.Value = Convert.ToDecimal(0);
            }


            // The Enter and Leave handlers find the device parameter only through this Tag, so
            // every field wired to them needs an LkUiTagDataControl here.
            numUpDown.Tag = new LkUiTagDataControl(_parameter);
            numUpDown.Leave += new System.EventHandler(this.numericUpDown_Leave);
            numUpDown.Enter += new System.EventHandler(this.numericUpDown_Enter);

            // An invalid position is logged and reported, and the field stays outside both panels.
            switch (_PanelPos)
            {
                case LkPanelPosition.ppNames:
                    panelNames.Controls.Add(numUpDown);
                    break;
                case LkPanelPosition.ppValues:
                    panelValues.Controls.Add(numUpDown);
                    break;
                default:
                    string sMsg = "Invalid LkPanelPosition Value";
                    this.Log_Error(sMsg);
                    System.Windows.Forms.MessageBox.Show(sMsg);
                    break;
            }
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
            return numUpDown;
        }


        /// <summary>
        /// Runs when the numeric field loses focus. It converts the shown value back to the stored
        /// scale, rounds it, and, if the result differs from the stored value, asks CheckParameters
        /// whether the change may go ahead. Yes writes the value and retries once after a
        /// COMException. No puts the stored value back into the field. A wait cursor is shown in
        /// the meantime.
        /// </summary>
        private void numericUpDown_Leave(object sender, System.EventArgs e)
        {
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
            Cursor aktCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            bool bExceptionOccurred = false;

            System.Windows.Forms.NumericUpDown numericUpDown =
               (System.Windows.Forms.NumericUpDown)sender;
            // The cast relies on CreateNumericUpDown having stored an LkUiTagDataControl in the
            // Tag; any other Tag object makes it throw InvalidCastException.
            LkUiTagDataControl tagData =
                (LkUiTagDataControl)numericUpDown.Tag;

            EIBA.Interop.EtecDOM.IDeviceParameter parameter =
                tagData._DeviceParameter;
            EIBA.Interop.EtecDOM.IParameterType paraType =
                parameter.Parameter.ParameterType;

            decimal dValue = 0;

            int nMin = Math.Min(
                paraType.Name.Length,
                "Type_Prozent_0...255".Length
                );

            string sShortTyp = paraType.Name.Substring(0, nMin);

            if (sShortTyp == "Type_Prozent_0...255")
            {
                // Percent is turned back into 0..255 before comparing and writing: a shown 50
                // becomes 128.
                dValue = Proz2Abs(numericUpDown.Value);
            }
            else
            {
                dValue = numericUpDown.Value;
            }

            // Rounding half away from zero makes the value whole before it is compared and
            // written: 12.5 becomes 13 and -12.5 becomes -13.
            dValue = System.Math.Round(dValue, 0, MidpointRounding.AwayFromZero);
            // Nothing is written and no confirmation is asked for when the rounded value equals
            // the stored one. A parameter without a stored value counts as 0, as its field shows.
            if (dValue != (parameter.Value == DBNull.Value ? 0 : Convert.ToDecimal(parameter.Value)))
            {
                // Only Yes and No are handled. Any other result writes nothing and leaves the
                // edited number shown, while the stored value stays as it was.
                switch (this.CheckParameters(parameter.Parameter))
                {
                    case System.Windows.Forms.DialogResult.Yes:
                        Log_Info("keine verbundenen Objekte vorhanden oder löschen erlaubt");
                        try
                        {
                            Log_Info("Vor Para speichern numericUpDown");
                            parameter.Value = dValue;
                            Log_Info("Nach Para speichern");
                        }
                        catch (System.Runtime.InteropServices.COMException)
                        {
                            // The Value in this log line is the one read back after the failed
                            // write.
                            Log_Error("ParameterValue schreiben fehlgeschlagen, Name: " + parameter.Name + " Value: " + parameter.Value);
                            bExceptionOccurred = true;
                        }

                        // Only a failed first write leads to this single retry, and only a
                        // COMException is caught for it.
                        if (bExceptionOccurred)
                        {
                            try
                            {
                                Log_Info("Vor Para speichern numericUpDown 2. Versuch");
                                // The retry writes the same rounded value.
                                parameter.Value = dValue;
                                Log_Info("Nach Para speichern 2. Versuch");
                                // Cleared on success so that the dependent refresh below still
                                // runs.
                                bExceptionOccurred = false;
                            }
                            catch (System.Runtime.InteropServices.COMException ex)
                            {
                                Log_Error("ParameterValue schreiben erneut fehlgeschlagen, Name: " + parameter.Name + " Value: " + parameter.Value);
                                System.Windows.Forms.MessageBox.Show(
                                    "Error writing Database Value!\r\n\r\n" +
                                    ex.Message,
                                    "Warning",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Error);



                                // After the second failure the field is reloaded from the stored
                                // value, so it shows what the device parameter now holds.
                                if (parameter.Value != DBNull.Value)
                                {
                                    if (sShortTyp == "Type_Prozent_0...255")
                                    {
                                        numericUpDown.Value = Abs2Proz(Convert.ToDecimal(parameter.Value));
                                    }
                                    else
                                    {
                                        numericUpDown.Value = Convert.ToDecimal(parameter.Value);
                                    }
                                }
                                else
                                {
                                    string sMsg =
                                        "No Value defined. Assuming 0.\r\n\r\nParameterName: " +
                                        parameter.Name +
                                        "\r\n\r\nParameterType: " +
                                        paraType.Name;
                                    this.Log_Warning(sMsg);
                                    System.Windows.Forms.MessageBox.Show(
                                        sMsg,
                                        "Reading database",
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Warning);
                                    numericUpDown.Value = Convert.ToDecimal(0);
                                }
                            }
                        }

                        // The selected node is refreshed only when the first write or its retry
                        // succeeded.
                        if ((parameter.Parameter.DependentParameters.Count > 0) &&
                            !bExceptionOccurred)
                        {
                            UpdateSelectedNode();
                        }

                        break;
                    case System.Windows.Forms.DialogResult.No:
                        Log_Info("Verbundene Objekte vorhanden und löschen nicht erlaubt");
                        // Parameter wieder auf den alten Wert zurück setzen, 
                        // (nach Rückfrage mit Betätigung von No)
                        if (parameter.Value != DBNull.Value)
                        {
                            // Same reload as after a failed retry, in the field's own scale: a
                            // stored raw 128 is shown again as 50.
                            if (sShortTyp == "Type_Prozent_0...255")
                            {
                                numericUpDown.Value = Abs2Proz(Convert.ToDecimal(parameter.Value));
                            }
                            else
                            {
                                numericUpDown.Value = Convert.ToDecimal(parameter.Value);
                            }
                        }
                        else
                        {
                            string sMsg = 
                                "No Value defined. Assuming 0.\r\n\r\nParameterName: " + 
                                parameter.Name + 
                                "\r\n\r\nParameterType: " + 
                                paraType.Name;
                            this.Log_Warning(sMsg);
                            System.Windows.Forms.MessageBox.Show(
                                sMsg,
                                "Reading database",
                                System.Windows.Forms.MessageBoxButtons.OK, 
                                System.Windows.Forms.MessageBoxIcon.Warning);
                            numericUpDown.Value = Convert.ToDecimal(0);
                        }
                        break;
                }
            }
            // Restores the cursor saved on entry, also when nothing was written.
            this.Cursor = aktCursor;
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
        }


        /// <summary>
        /// Shows the help for the parameter behind the field as soon as it gets focus; the
        /// parameter comes from the same Tag the Leave handler uses.
        /// </summary>
        private void numericUpDown_Enter(object sender, System.EventArgs e)
        {
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
            System.Windows.Forms.NumericUpDown numericUpDown =
                (System.Windows.Forms.NumericUpDown)sender;
            LkUiTagDataControl tagData =
                (LkUiTagDataControl)numericUpDown.Tag;
            EIBA.Interop.EtecDOM.IDeviceParameter parameter =
                    tagData._DeviceParameter;

            this.DisplayHelp(parameter);
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
        }

        /// <summary>
        /// Adds a heading row: an empty label on the values side and the parameter's label on the
        /// names side, both given 20 where other rows pass their control's height. Always returns
        /// true.
        /// </summary>
        public bool CreateHeadLine(ref EIBA.Interop.EtecDOM.IDeviceParameter _parameter)
        {
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
            CreateLabel(LkPanelPosition.ppValues, 20, "");
            CreateLabel(LkPanelPosition.ppNames, 20, _parameter);
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
            return true;
        }

        /// <summary>
        /// Adds a text box row and passes the text box height to the label on the names side, as
        /// every row here does with its value control. Always returns true.
        /// </summary>
        public bool CreateTextBoxLine(ref EIBA.Interop.EtecDOM.IDeviceParameter _parameter, int _nIndex)
        {
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
            TextBox textBoxParaValue = CreateTextBox(
                LkPanelPosition.ppValues,
                ref _parameter,
                _nIndex);

            CreateLabel(
                LkPanelPosition.ppNames,
                textBoxParaValue.Size.Height,
                _parameter);
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
            return true;
        }

        /// <summary>
        /// Picks the combo box factory from the exact type name: CreateComboBoxGewerke,
        /// CreateComboBoxRaeume for the listed room types, CreateComboBoxKanaele for both channel
        /// types, and the generic CreateComboBox for every other name. It then adds the label with
        /// the combo box's height. Always returns true.
        /// </summary>
        public bool CreateComboBoxLine(ref EIBA.Interop.EtecDOM.IDeviceParameter _parameter, int _nIndex)
        {
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
            System.Windows.Forms.ComboBox comboBoxPara;
            switch (_parameter.Parameter.ParameterType.Name)
            {
                case "Type_Gewerkauswahl":
                    comboBoxPara = CreateComboBoxGewerke(
                        LkPanelPosition.ppValues,
                        ref _parameter,
                        _nIndex);
                    break;
                case "Type_Raumauswahl":
                case "Type_Einbauort1Raeume":
                case "Type_Einbauort2Raeume":
                case "Type_Einbauort3Raeume":
                case "Type_Einbauort4Raeume":
                case "Type_Einbauort5Raeume":
                case "Type_Einbauort6Raeume":
                case "Type_Einbauort7Raeume":
                case "Type_Einbauort8Raeume":
                    comboBoxPara = CreateComboBoxRaeume(
                        LkPanelPosition.ppValues,
                        ref _parameter,
                        _nIndex);
                    break;

                //Kanalauswahl im Modul: Type_Kanalauswahl_25 /Type_Kanalauswahl_30
                case "Type_Kanalauswahl_25":
                case "Type_Kanalauswahl_30":
                    comboBoxPara = CreateComboBoxKanaele(
                        LkPanelPosition.ppValues,
                        ref _parameter,
                        _nIndex);
                    break;
                default:
                    comboBoxPara = CreateComboBox(
                       LkPanelPosition.ppValues,
                       ref _parameter,
                       _nIndex);
                    break;
            }

            // This Graphics object serves only to log the screen DPI next to the combo box height,
            // and it is disposed once that logging is done.
            Graphics aktGraph = comboBoxPara.CreateGraphics();
            Log_Info("ComboBox DPIX = " + Convert.ToString(aktGraph.DpiX));
            Log_Info("ComboBox DPIY = " + Convert.ToString(aktGraph.DpiY));

            CreateLabel(
                LkPanelPosition.ppNames,
                comboBoxPara.Height,
                _parameter);
            Log_Info("ComboBox.Height = " + Convert.ToString(comboBoxPara.Height));
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
            aktGraph.Dispose();

            return true;
        }

        public bool CreateNumericUpDownLine(ref EIBA.Interop.EtecDOM.IDeviceParameter _parameter, int _nIndex)
        {
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
            System.Windows.Forms.NumericUpDown numericUpDownPara = CreateNumericUpDown(
                LkPanelPosition.ppValues,
                ref _parameter,
                _nIndex);

            CreateLabel(
                LkPanelPosition.ppNames,
                numericUpDownPara.Size.Height,
                _parameter);
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
            return true;
        }


        /// <summary>
        /// Chooses the row kind from the parameter type's base type: enumerations get a combo box,
        /// numbers a numeric field and strings a text box. A number whose type name starts with
        /// "Type_LFloat" or "Type_SFloat" gets a text box instead. etecBTNone only logs a warning
        /// and adds no row. Any other base type throws, so whenever the method returns, it returns
        /// true.
        /// </summary>
        public bool CreateLine(ref EIBA.Interop.EtecDOM.IDeviceParameter _parameter, int _nIndex)
        {
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
            EIBA.Interop.EtecDOM.IParameterType paraType =
                _parameter.Parameter.ParameterType;

            switch (paraType.BaseType)
            {
                case EtecBaseType.etecBTListEnum:
                case EtecBaseType.etecBTEnum:

                    this.CreateComboBoxLine(ref _parameter, _nIndex);
                    break;

                case EtecBaseType.etecBTNumber:
                case EtecBaseType.etecBTUNumber:
                    EIBA.Interop.EtecDOM.ParameterType parameterType =
                    _parameter.Parameter.ParameterType;
                    // Both float prefixes are 11 characters long, so cutting the name to the
                    // length of "Type_LFloat" allows comparing it with either.
                    int lMinLFloat = Math.Min(
                        parameterType.Name.Length, "Type_LFloat".Length);

                    string SubTypLFloat;
                    SubTypLFloat = parameterType.Name.Substring(0, lMinLFloat);

                    switch (SubTypLFloat)
                    {
                        case "Type_LFloat":
                        case "Type_SFloat":
                            this.CreateTextBoxLine(ref _parameter, _nIndex);
                            break;
                        default:
                            this.CreateNumericUpDownLine(ref _parameter, _nIndex);
                            break;
                    }
                    break;

                case EtecBaseType.etecBTString:
                    this.CreateTextBoxLine(ref _parameter, _nIndex);
                    break;
                case EtecBaseType.etecBTNone:
                    string sMsg = "Parametertype etecBTNone is not supported. ParameterName: " + _parameter.Name;
                    this.Log_Warning(sMsg);
                    break;
                default:
                    throw new Exception("Ungültiger EtecBaseType");
            }
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
            return true;
        }

        /// <summary>
        /// Adds a picture row whose image file is named by the parameter's DefaultValue. A null or
        /// DBNull DefaultValue converts to an empty string and gives an empty 20 by 20 box. The
        /// label receives the picture box height.
        /// </summary>
        public bool CreatePictureLine(ref EIBA.Interop.EtecDOM.IDeviceParameter _parameter)
        {
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");
            PictureBox pictureBoxPara = CreatePictureBox(
                LkPanelPosition.ppValues,
                Convert.ToString(_parameter.Parameter.DefaultValue));

            Graphics aktGraph = pictureBoxPara.CreateGraphics();
            Log_Info("PictureBox DpiX: " + aktGraph.DpiX);
            Log_Info("PictureBox DpiY: " + aktGraph.DpiY);
            aktGraph.Dispose();

            CreateLabel(
                LkPanelPosition.ppNames,
                pictureBoxPara.Height,
                _parameter);
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
            return true;
        }

        /// <summary>
        /// Creates a picture box showing the named image file and adds it to the chosen panel. A
        /// file that is missing, or cannot be read as an image, is replaced by the first image of
        /// imageListNodes after a warning. Other load errors are not caught here.
        /// </summary>
        public PictureBox CreatePictureBox(LkPanelPosition _ePanelPos,
            string _sName)
        {
            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Start");

            PictureBox pictureBoxPara = new System.Windows.Forms.PictureBox();
            pictureBoxPara.BackColor = System.Drawing.Color.Transparent;
            pictureBoxPara.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            pictureBoxPara.Dock = System.Windows.Forms.DockStyle.Top;

            if (_sName != "")
            {
                // Relative names are resolved against the folder of the assembly holding this
                // form. A rooted name is used as it is, since Path.Combine then drops the folder.
                string sLocation = this.GetType().Assembly.Location;
                string sDirectoryWithDLL = Path.GetDirectoryName(sLocation);

                System.Drawing.Image imgPicture;

                try
                {
                    imgPicture = System.Drawing.Image.FromFile(Path.Combine(sDirectoryWithDLL, _sName));
                    pictureBoxPara.Image = imgPicture;
                }
                catch (OutOfMemoryException)
                {
                    // Image.FromFile reports a file it cannot decode as OutOfMemoryException,
                    // which is why this catch is treated as a wrong file type.
                    imgPicture = imageListNodes.Images[0];
                    string sMsg = "Unable to load picture\r\n\r\n"
                        + sDirectoryWithDLL + "\\" + _sName
                        + "\r\n\r\nWrong type?";
                    System.Windows.Forms.MessageBox.Show(
                        sMsg,
                        "Warning",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Exclamation);
                }
                catch (FileNotFoundException exMissingImage)
                {
                    imgPicture = imageListNodes.Images[0];

                    string sMsg = "Unable to load picture\r\n\r\n" + exMissingImage.Message;
                    System.Windows.Forms.MessageBox.Show(
                        sMsg,
                        "Warning",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Exclamation);
                }

                // imgPicture = image of the device

                pictureBoxPara.Image = imgPicture;
                // Each side of the box is 4 pixels longer than the image, leaving room for the
                // border: a 100 by 60 image gives a 104 by 64 box.
                pictureBoxPara.Height = pictureBoxPara.Image.Height + 4;
                pictureBoxPara.Width = pictureBoxPara.Image.Width + 4;

                Log_Info("image: Height: " + imgPicture.Height + " Width: " + imgPicture.Width);
                Log_Info("picbox: Height: " + pictureBoxPara.Height + " Width: " + pictureBoxPara.Width);
            }
            else
            {
                // With no file name the box stays empty at a fixed 20 by 20.
                pictureBoxPara.Size = new System.Drawing.Size(20, 20);
            }

            switch (_ePanelPos)
            {
                case LkPanelPosition.ppNames:
                    panelNames.Controls.Add(pictureBoxPara);
                    break;
                case LkPanelPosition.ppValues:
                    panelValues.Controls.Add(pictureBoxPara);
                    break;
                default:
                    string sMsg = "Invalid LkPanelPosition Value";
                    this.Log_Error(sMsg);
                    System.Windows.Forms.MessageBox.Show(sMsg);
                    break;
            }

            Log_Info("Function " + new StackFrame().GetMethod().Name + "(...) Ende");
            return pictureBoxPara;
        }

        /// <summary>
        /// Decides whether a "Type_UI_Freigabe" block is visible. Its Description holds a rule such
        /// as "&gt;= 2", and its DefaultValue holds the DisplayOrder of the controlling UI
        /// parameter. That parameter's device parameter is fetched by key, and its value is
        /// compared with the rule's number. Returns false when no controlling parameter is found,
        /// when its device parameter is null, or when the comparison fails.
        /// </summary>
        private bool CheckForExternVisibility(EIBA.Interop.EtecDOM.IUIParameter uiDbPara)
        {
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Start");
            Log_Info("Sichtbarkeitsparameter gefunden: Name: " + uiDbPara.Name + " DON: " + Convert.ToString(uiDbPara.DisplayOrder));
            EIBA.Interop.EtecDOM.IApplicationProgram ele_appl_prog =
                this._theDevice.ApplicationProgram;
            EIBA.Interop.EtecDOM.UIParameters ele_UI_params = ele_appl_prog.UIParameters;
            uint lExternFreigabe = 0;
            uint lVisibilityValue = 0;
            LkVisibilityOperator eVisOperator = LkVisibilityOperator.voEqual;
            System.Boolean bCorrespParaFound = false;
            System.Boolean bVisible = false;
            EIBA.Interop.EtecDOM.IDeviceParameters ele_device_params =
                this._theDevice.DeviceParameters;
            EIBA.Interop.EtecDOM.IDeviceParameter devicePara = null;


            lExternFreigabe = Convert.ToUInt32(uiDbPara.DefaultValue);

            int nStartSearchText = 0;
            int nCountChar = 0;
            string sVisText = uiDbPara.Description.Trim();
            string sVisOperator = "==";
            string sVisValue = "0";
            // The text before the first space is the operator and the rest is the number. For ">=
            // 2" the space is at 2, so the operator is ">=" and the value is " 2". For "3" there
            // is no space: IndexOf gives -1, which is clamped to 0, so the operator is empty,
            // meaning equality, and the value is "3".
            nStartSearchText = Math.Max(sVisText.IndexOf(' '), 0);
            nCountChar = sVisText.Length - nStartSearchText;
            sVisOperator = sVisText.Substring(0, nStartSearchText);
            sVisValue = sVisText.Substring(nStartSearchText, nCountChar);

            switch (sVisOperator)
            {
                case "":
                    eVisOperator = LkVisibilityOperator.voEqual;
                    break;
                case "==":
                    eVisOperator = LkVisibilityOperator.voEqual;
                    break;
                case ">":
                    eVisOperator = LkVisibilityOperator.voGreater;
                    break;
                case ">=":
                    eVisOperator = LkVisibilityOperator.voGreaterEqual;
                    break;
                case "<":
                    eVisOperator = LkVisibilityOperator.voLess;
                    break;
                case "<=":
                    eVisOperator = LkVisibilityOperator.voLessEqual;
                    break;
                case "!=":
                    eVisOperator = LkVisibilityOperator.voNotEqual;
                    break;

                default:
                    // An unknown operator is reported, but eVisOperator keeps its initial voEqual,
                    // so the rule is then tested as equality.
                    Log_Info("Ungültiger String für VisibilityOperator: " + sVisOperator);
                    System.Windows.Forms.MessageBox.Show(
                        "Ungültiger String für VisibilityOperator" + sVisOperator,
                        "Fehler",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                    break;
            }



            // Convert.ToUInt32 accepts the leading space left by the split, but it throws on text
            // that is not an unsigned integer.
            lVisibilityValue = Convert.ToUInt32(sVisValue);

            // Only the first UI parameter with the matching DisplayOrder is used.
            foreach (EIBA.Interop.EtecDOM.IUIParameter uiDbMasterPara in ele_UI_params)
            {
                if (uiDbMasterPara.DisplayOrder == lExternFreigabe)
                {
                    string sIndexOfParaToSearch = uiDbMasterPara._Key;

                    devicePara = this.GetDeviceParameterFromKey(
                        sIndexOfParaToSearch,
                        ele_device_params);
                    // Marks the match even if the key lookup yields null; that case is handled
                    // separately below.
                    bCorrespParaFound = true;
                    break;
                }
            }

            if (!bCorrespParaFound)
            {
                Log_Warning("Keinen korrespondierenden Parameter zum Sichtbarkeitsparameter gefunden");
            }
            else
            {
                if (devicePara != null)
                {
                    // Every branch converts the stored value to an unsigned integer before
                    // comparing. With the rule ">= 2", a stored 3 makes the block visible and a
                    // stored 1 hides it.
                    switch (eVisOperator)
                    {
                        case LkVisibilityOperator.voEqual:
                            if (Convert.ToUInt32(devicePara.Value) == lVisibilityValue)
                                bVisible = true;
                            break;

                        case LkVisibilityOperator.voGreater:
                            if (Convert.ToUInt32(devicePara.Value) > lVisibilityValue)
                                bVisible = true;
                            break;

                        case LkVisibilityOperator.voGreaterEqual:
                            if (Convert.ToUInt32(devicePara.Value) >= lVisibilityValue)
                                bVisible = true;
                            break;

                        case LkVisibilityOperator.voLess:
                            if (Convert.ToUInt32(devicePara.Value) < lVisibilityValue)
                                bVisible = true;
                            break;

                        case LkVisibilityOperator.voLessEqual:
                            if (Convert.ToUInt32(devicePara.Value) <= lVisibilityValue)
                                bVisible = true;
                            break;

                        case LkVisibilityOperator.voNotEqual:
                            if (Convert.ToUInt32(devicePara.Value) != lVisibilityValue)
                                bVisible = true;
                            break;

                        default:
                            Log_Info("Ungültiger Enumwert für LkVisibilityOperator: " + Convert.ToString(eVisOperator));
                            System.Windows.Forms.MessageBox.Show(
                                "Ungültiger Enumwert für LkVisibilityOperator" + Convert.ToString(eVisOperator),
                                "Fehler",
                                System.Windows.Forms.MessageBoxButtons.OK,
                                System.Windows.Forms.MessageBoxIcon.Error);
                            break;

                    }
                }
            }
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Ende");
            return bVisible;
        }

        /// <summary>
        /// Collects into _alPara every readable dependent UI parameter below _uiPara whose device
        /// parameter is visible, descending recursively. A "Type_UI_Freigabe" block is never
        /// collected itself; its children are searched only when its rule makes it visible. Page
        /// parameters, "HelpPara" types and parameters whose device parameter is hidden are skipped
        /// together with their sub-trees.
        /// </summary>
        private void getSubParameters(
            EIBA.Interop.EtecDOM.UIParameters _UIParams,
            EIBA.Interop.EtecDOM.IUIParameter _uiPara,
            EIBA.Interop.EtecDOM.IDeviceParameters _DevParams,
            ref System.Collections.ArrayList _alPara)
        {
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Start");
            ///Alle Sub-Parameter des momentan ausgewählten Parameters finden
            int nInsertPosition, j;
            bool bInserted;
            string sParaKeyToSearch = "";
            EIBA.Interop.EtecDOM.IDeviceParameter deviceParameter;
            EIBA.Interop.EtecDOM.IUIParameter uiPara;
            bool bVisible;
            EIBA.Interop.EtecDOM.IUIParameter uiDbPara;
            //DependentParameters: UI-Parameter
            foreach (EIBA.Interop.EtecDOM.IUIParameter uiDbPara2 in _uiPara.DependentParameters)
            {
                uiDbPara = uiDbPara2;

                Log_Info("Prüfe: Name: " + uiDbPara.Name + " DON: " + Convert.ToString(uiDbPara.DisplayOrder));
                // Counts every dependent examined, including those skipped later, so the bar
                // tracks work done rather than rows collected.
                this.progressBarPara.Increment(1);

                if (uiDbPara.ParameterType.Name == "Type_UI_Freigabe")
                {
                    bVisible = CheckForExternVisibility(uiDbPara);
                    if (bVisible)
                    {
                        getSubParameters(_UIParams, uiDbPara, _DevParams, ref _alPara);
                    }
                }
                else
                {
                    if (!uiDbPara.IsPageParameter)
                    {
                        if (uiDbPara.ParameterType.Name != "HelpPara")
                        {
                            //DependentParameters: UI-Parameter
                            // Parameter dieser unteren Ebene sind verborgen => auf aktuelle Ebene stellen
                            sParaKeyToSearch = uiDbPara._Key;
                            deviceParameter = this.GetDeviceParameterFromKey(sParaKeyToSearch, _DevParams);
                            if (deviceParameter.Visible)
                            {
                                // Only read-write and read-only parameters are listed. Others with
                                // a visible device parameter are left out, but their dependents
                                // are still searched below.
                                if (uiDbPara.LowAccess == EtecParameterAccessRight.etecAccessReadWrite
                                    || uiDbPara.LowAccess == EtecParameterAccessRight.etecAccessRead)
                                {
                                    nInsertPosition = uiDbPara.DisplayOrder;
                                    j = 0;
                                    bInserted = false;
                                    // Keeps the list sorted by descending DisplayOrder: the new
                                    // entry goes before the first entry with a smaller
                                    // DisplayOrder, or else at the end. Inserting 25 into 30, 20,
                                    // 10 gives 30, 25, 20, 10. An entry with an equal DisplayOrder
                                    // lands after the existing one.
                                    foreach (EIBA.Interop.EtecDOM.IUIParameter uiPara2 in _alPara)
                                    {
                                        uiPara = uiPara2;
                                        if (nInsertPosition > uiPara.DisplayOrder)
                                        {
                                            _alPara.Insert(j, uiDbPara);
                                            bInserted = true;
                                            break;
                                        }
                                        j++;
                                    }
                                    if (!bInserted)
                                    {
                                        _alPara.Add(uiDbPara);
                                    }

                                }
                                // The descent happens for every parameter with a visible device
                                // parameter, listed or not, so deeper parameters can appear
                                // beneath one that is not listed.
                                getSubParameters(_UIParams, uiDbPara, _DevParams, ref _alPara);
                            }

                        }
                    }
                }
            }
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Ende");
        }
    }
}
