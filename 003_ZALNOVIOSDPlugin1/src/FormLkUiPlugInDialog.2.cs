/*
 * Builds and runs the text-box and combo-box editors for device parameters in a dialog.
 * CreateTextBox and CreateComboBox fill a control from the parameter's stored value, keep the
 * parameter in the control's Tag, attach the handlers and add the control to the names or values
 * panel. When a text box gets focus, textBox_Enter shows help and picks the font. While the user
 * types, textBox_TextChanged keeps string entries within a pixel width measured in that font. When
 * the box loses focus, textBox_Leave checks float entries against limits read from the type
 * description. After CheckParameters agrees, it writes the new value with one retry and refreshes
 * the selected tree node. The font fields m_sFont and m_nFontSize, and the character set in
 * m_eCharSet, are shared state between these handlers.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EIBA.Interop.EtecDOM;
using TSBaseTypes;
using ZALNOVIO.SRF50Plugin0;

namespace ZALNOVIO.SDPlugin1
{
    public partial class FormLkUiPlugInDialog : Form
    {
// START TEXTFIELD

        // Handles parameter entries in text boxes

        public TextBox CreateTextBox(LkPanelPosition _PanelPos, ref IDeviceParameter _parameter, int _nIndex)
        {
            // Every method here logs its start and end, naming itself through the current
            // StackFrame's method.
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Start");

            TextBox textBox = new TextBox();

            // the size of the TextBox depends on the enderlying IDeviceParameter supplied by
            // _Parameter and shall become oprimlay filled
            IParameterType theParameterType = _parameter.Parameter.ParameterType;
            // Float types are shown as decoded numbers and strings as their raw text. Enum
            // parameters get an empty box, and any other base type, including the integer types,
            // throws.
            switch (theParameterType.BaseType)
			{
            case EtecBaseType.etFloat32 :
            case EtecBaseType.etFloat64:
                // Only the first 11 characters of the type name (the length of "Type_LFloat") are
                // compared, so any suffix after "Type_LFloat" or "Type_SFloat" still matches; a
                // shorter name is compared whole, and a float type with another prefix leaves the
                // box empty.
                int nLen = Math.Min(theParameterType.Name.Length, "Type_LFloat".Length);
                string sType = theParameterType.Name.Substring(0, nLen);

                switch(sType)
                {
                case "Type_LFloat":
                    // The stored value is an integer; it is placed in the n32 member and shown
                    // through f32 with up to 10 significant digits.
                    Union_Int32_float floatvalue = new Union_Int32_float();
                    floatvalue.n32 = Convert.ToInt32(_parameter.Value);
                    textBox.Text = String.Format("{0:G10}", floatvalue.f32);
                    break;
                case "Type_SFloat":
                    // The stored value goes through Int16 and then an unchecked cast to UInt16, so
                    // a negative stored number keeps its 16-bit pattern, e.g. -1 becomes 65535,
                    // before KNXFloat decodes it.
                    KNXFloat knxvalue = new KNXFloat((UInt16)Convert.ToInt16(_parameter.Value));
                    textBox.Text = String.Format("{0:G10}", knxvalue.GetFloat());
                    break;
                }
                break;
            case EtecBaseType.etString:
                // MaxLength is the byte size less one: a type of 112 bits gives 14 bytes and a
                // limit of 13 characters.
                textBox.MaxLength = Convert.ToInt32(theParameterType.SizeInBits / 8 - 1);
                textBox.Text = Convert.ToString(_parameter.Value);
                break;
            case EtecBaseType.etEnum:
                break;
            default:
                throw new Exception("Ungültiger EtecBaseType");
            }

            // Choose the color of the textboxes
            textBox.BackColor = SystemColors.Info;
            textBox.BorderStyle = BorderStyle.Fixed3D;
            textBox.Dock = DockStyle.Top;
            // The caller's index sets the tab order of the box within the dialog.
            textBox.TabIndex = _nIndex;
            
            // Define which parameters can be viewed and changed and which ones can't
            if(_parameter.Parameter.LowAccess == EtecParameterAccessRight.etParameterAccessRead)
            {
                // Read-only parameters are both read-only and disabled, so the user cannot focus
                // the box and its Enter and Leave handlers are not reached by typing.
                textBox.ReadOnly = true;
                textBox.Enabled = false;
                textBox.ForeColor = SystemColors.GrayText;
            }

            // The Tag carries the parameter so the shared Enter, Leave and TextChanged handlers
            // can tell which parameter a box edits.
            textBox.Tag = new LkUiTagDataControl(_parameter);
            // The handlers are attached only after Text was set above, so filling the box runs
            // neither the width check nor a save.
            textBox.Leave += new EventHandler(this.textBox_Leave);
            textBox.Enter += new EventHandler(textBox_Enter);
            textBox.TextChanged += new EventHandler(textBox_TextChanged);

            // Define in which panel the TextBox shall be created in the Dialog
            switch (_PanelPos)
            {
            case LkPanelPosition.ppNames:
                panelNames.Controls.Add(textBox);
                break;

            case LkPanelPosition.ppValues:
                panelValues.Controls.Add(textBox);
                break;
            // An unknown panel position is logged and shown to the user, yet the box is still
            // returned without a parent panel.
            default:
                string msg = "Invalid LkPanelPosition Value";
                Log_Error(msg);
                MessageBox.Show(msg);
                break;
            }
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Ende");
            return textBox;
        }

  // START textBox_Leave
        // Triggered when we click outside a ParameterField and Save the Data IF ANY
        private void textBox_Leave( object sender, System.EventArgs e )
        {
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Start");
            // The wait cursor stays for the whole check-and-save sequence; the saved cursor is put
            // back at the end of the method.
            Cursor oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            // Set when the first database write throws a COMException and cleared by a successful
            // retry; while it stays set, the refresh of the selected node is skipped.
            bool fWritingErrorDetected = false;
            TextBox textbox = (TextBox)sender;
            // The cast relies on the LkUiTagDataControl that CreateTextBox placed in the Tag.
            LkUiTagDataControl theTagData = (LkUiTagDataControl)textbox.Tag;
            IDeviceParameter _DeviceParameter = theTagData._DeviceParameter;
            IParameterType _ParameterType = _DeviceParameter.Parameter.ParameterType;

            // Verify Data Types, Min Values and Max Values before saving
            switch (_ParameterType.BaseType)
            {
                // Integer types are neither checked nor saved here.
                case EtecBaseType.etInt32:
                case EtecBaseType.etInt64:
                    break;
                case EtecBaseType.etFloat32:
                case EtecBaseType.etFloat64:

                    // The same 11-character prefix match as in CreateTextBox picks the long or the
                    // short float form.
                    int nLen = Math.Min(_ParameterType.Name.Length, "Type_LFloat".Length);
                    string sType = _ParameterType.Name.Substring(0, nLen);

                    switch(sType)
                    {
                    case "Type_LFloat":
                        Union_Int32_float floatvalue = new Union_Int32_float();
                        Union_Int32_float min = new Union_Int32_float();
                        Union_Int32_float max = new Union_Int32_float();

                        // These defaults, the float's own limits, stay in place if the description
                        // cannot be parsed.
                        min.f32 = float.MinValue;
                        max.f32 = float.MaxValue;

                        // Check Min and Max Values
                        try
                        {
                            // The description must hold the limits as "{min}...{max}": splitting
                            // on '}' must give at least two pieces, each must contain '{', and the
                            // text after the first '{' is the number. For example "range {0} to
                            // {1000}" splits into "range {0", " to {1000}" and "", so sMin is "0"
                            // and sMax is "1000".
                            string s = _ParameterType.Description;
                            string sMin = "";
                            string sMax = "";

                            string[] s1 = s.Split('}');
                            if(s1.GetLength(0) < 2)
                            {
                                throw new Exception("Invalid Min/Max String");
                            }
                            if(s1[0].IndexOf('{') < 0  ||  s1[1].IndexOf('{') < 0)
                            {
                                throw new Exception("Invalid Min/Max String Format");
                            }
                            sMin = s1[0].Substring(s1[0].IndexOf('{') + 1);
                            sMax = s1[1].Substring(s1[1].IndexOf('{') + 1);

                            // For this type the limits are parsed as integers into n32, the same
                            // form as the stored value, and are compared through f32.
                            min.n32 = Convert.ToInt32(sMin);
                            max.n32 = Convert.ToInt32(sMax);
                        }
                        catch(Exception e1)
                        {
                            // A parse failure only warns. The check below then uses whatever
                            // limits are left: any limit already parsed, otherwise the float
                            // extremes.
                            MessageBox.Show("Error determining Min/Max Values!\r\n\r\n" + e1.Message,
                                                "Warning",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);
                        }

                        try
                        {
                            // The entry is parsed in the current culture. A parse failure and the
                            // range violation thrown below both land in the same FormatException
                            // handler.
                            float ff = Convert.ToSingle(textbox.Text);
                            if(ff <  min.f32
                               ||  ff > max
                            .f32)
                            {
                                throw new FormatException("Wertebereichsverletzung");
                            }

                            floatvalue.f32 = ff;
                        }
                        catch(FormatException)
                        {
                            MessageBox.Show(lkUiPluginParameter.sMsgInvalidValue,
                                lkUiPluginParameter.sCapAssocWarn,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);

                            // Reloading floatvalue from the stored value makes the comparison
                            // below equal, so an invalid entry never reaches the database; focus
                            // goes back to the box with its text selected.
                            floatvalue.n32 = Convert.ToInt32(_DeviceParameter.Value);
                            textbox.Text = String.Format("{0:G10}", floatvalue.f32);
                            textbox.SelectAll();
                            textbox.Focus();
                        }

                        // Only a changed value is written. CheckParameters decides: Yes writes, No
                        // restores the stored value, and any other result leaves both the box and
                        // the database as they are.
                        if(floatvalue.n32 != Convert.ToInt32(_DeviceParameter.Value))
                        {
                            DialogResult dialogResult = CheckParameters(_DeviceParameter.Parameter);
                            switch (dialogResult)
                            {
                                case DialogResult.Yes:
                                    Log_Info("Keine verbundenen Objekte vorhanden oder löschen erlaubt");
                                    try
                                    {
                                        Log_Info("Vor Para speichern float");
                                        // A COMException on this first write is logged, and the
                                        // write is tried once more below.
                                        _DeviceParameter.Value = floatvalue.n32;
                                        Log_Info("Nach Para speichern");
                                        textbox.Text = String.Format("{0:G10}", floatvalue.f32);
                                    }
                                    catch(COMException)
                                    {
                                        Log_Error("ParameterValue schreiben fehlgeschlagen, Name: " + _DeviceParameter.Name + " Value: " + _DeviceParameter.Value);
                                        fWritingErrorDetected = true;
                                    }
                                    if(fWritingErrorDetected)
                                    {
                                        try
                                        {
                                            Log_Info("Vor Para speichern float 2. Versuch");
                                            _DeviceParameter.Value = floatvalue.n32;
                                            Log_Info("Nach Para speichern 2. Versuch");
                                            fWritingErrorDetected = false;
                                            textbox.Text = String.Format("{0:G10}", floatvalue.f32);
                                        }
                                        catch (COMException exception)
                                        {
                                            // When the retry fails too, the user is told and the
                                            // box shows the value still stored;
                                            // fWritingErrorDetected stays set, so no refresh
                                            // follows.
                                            Log_Error("ParameterValue schreiben erneut fehlgeschlagen, Name: " + _DeviceParameter.Name + " Value: "  + _DeviceParameter.Value);
                                            MessageBox.Show("Error writing Database Value!\r\n\r\n" + exception.Message,
                                                "Warning",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);

                                            floatvalue = new Union_Int32_float();
                                            floatvalue.n32 = Convert.ToInt32(_DeviceParameter.Value);
                                            textbox.Text = String.Format("{0:G10}", floatvalue.f32);
                                        }
                                    }
                                    // The selected node is refreshed only when other parameters
                                    // depend on this one and the value was written.
                                    if (_DeviceParameter.Parameter.DependentParameters.Count > 0 & !fWritingErrorDetected)
                                    {
                                        this.UpdateSelectedNode();
                                    }
                                    break;
                                case DialogResult.No:
                                    Log_Info("Verbundene Objekte vorhanden und löschen nicht erlaubt");
                                    // A fresh union is filled from the stored value so the box
                                    // drops the rejected edit.
                                    floatvalue = new Union_Int32_float();
                                    floatvalue.n32 = Convert.ToInt32(_DeviceParameter.Value);
                                    textbox.Text = String.Format("{0:G10}", floatvalue.f32);
                                    break;
                            }
                        }
                        break;
                    case "Type_SFloat":
                        // This branch follows the long float branch step by step, but it holds
                        // values as KNXFloat and reads the limits as decimal numbers.
                        KNXFloat knxvalue = new KNXFloat();
                        KNXFloat minS = new KNXFloat();
                        KNXFloat maxS = new KNXFloat();

                        minS.SetValue(float.MinValue);
                        maxS.SetValue(float.MaxValue);

                        // Check Min and Max Values
                        try
                        {
                            string s = _ParameterType.Description;
                            string sMin = "";
                            string sMax = "";

                            string[] s1 = s.Split('}');
                            if(s1.GetLength(0) < 2)
                            {
                                throw new Exception("Invalid Min/Max String");
                            }
                            if(s1[0].IndexOf('{') < 0  ||  s1[1].IndexOf('{') < 0)
                            {
                                throw new Exception("Invalid Min/Max String Format");
                            }
                            sMin = s1[0].Substring(s1[0].IndexOf('{') + 1);
                            sMax = s1[1].Substring(s1[1].IndexOf('{') + 1);
                            // The limits are parsed with en-US rules whatever the user's culture,
                            // so "{-5.5}{100}" gives -5.5 and 100 with '.' as the decimal point.
                            IFormatProvider enCultureUs = new System.Globalization.CultureInfo("en-US",true);
                            minS.SetValue(Convert.ToSingle(sMin, enCultureUs));
                            maxS.SetValue(Convert.ToSingle(sMax, enCultureUs));
                        }
                        catch(Exception e1)
                        {
                            MessageBox.Show("Error determining Min/Max Values!\r\n\r\n" + e1.Message,
                                "Warning",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }

                        try
                        {
                            // The entry is rounded to 10 decimal places, converted to float and
                            // written back to the box before the range check. For example
                            // "1.23456789012345" becomes 1.2345678901, then the nearest float,
                            // shown with G10; this rewrite raises TextChanged, which ignores float
                            // types.
                            double doubleee = Convert.ToDouble(textbox.Text);

                            doubleee = Math.Round(doubleee, 10, MidpointRounding.AwayFromZero);
                            float singleee = Convert.ToSingle(doubleee);
                            textbox.Text = String.Format("{0:G10}", singleee);

                            if(singleee <  minS.GetFloat()
                               ||  singleee > maxS.GetFloat())
                            {
                                throw new FormatException("Wertebereichsverletzung");
                            }
                            
                            // The comparison below uses only the 16-bit form from GetEIS5, so an
                            // entry that encodes to the stored pattern is not written.
                            knxvalue.SetValue(singleee);
                        }
                        catch (FormatException)
                        {
                            MessageBox.Show(lkUiPluginParameter.sMsgInvalidValue,
                                lkUiPluginParameter.sCapAssocWarn,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);

                            // Resetting knxvalue from the stored value makes its 16-bit form equal
                            // the stored one, so nothing is written after an invalid entry.
                            knxvalue = new KNXFloat((UInt16)Convert.ToInt16(_DeviceParameter.Value));
                            textbox.Text = String.Format("{0:G10}", knxvalue.GetFloat());
                            textbox.SelectAll();
                            textbox.Focus();
                        }

                        // save database value
                        if (knxvalue.GetEIS5() != (UInt16)Convert.ToInt16(_DeviceParameter.Value))
                        {
                            // As in the long float branch, Yes writes with one retry, No restores
                            // the box, and any other result changes nothing.
                            DialogResult dialogResult = CheckParameters(_DeviceParameter.Parameter);
                            switch (dialogResult)
                            {
                                case DialogResult.Yes:
                                    Log_Info("Keine verbundenen Objekte vorhanden oder löschen erlaubt");
                                    try
                                    {
                                        Log_Info("Vor Para speichern sfloat");
                                        // The 16-bit pattern is stored as Int16. The box is then
                                        // refilled by decoding what the database now holds, so it
                                        // shows the stored form rather than the typed text.
                                        _DeviceParameter.Value = (Int16)knxvalue.GetEIS5();
                                        Log_Info("Nach Para speichern");

                                        KNXFloat neu = new KNXFloat((UInt16)Convert.ToInt16(_DeviceParameter.Value));
                                        textbox.Text = String.Format("{0:G10}", neu.GetFloat());
                                    }
                                    catch(COMException)
                                    {
                                        Log_Error("ParameterValue schreiben fehlgeschlagen, Name: " + _DeviceParameter.Name + " Value: " + _DeviceParameter.Value);
                                        fWritingErrorDetected = true;
                                    }
                                    if(fWritingErrorDetected)
                                    {
                                        try
                                        {
                                            Log_Info("Vor Para speichern sfloat 2. Versuch");
                                            _DeviceParameter.Value = (Int16)knxvalue.GetEIS5();
                                            Log_Info("Nach Para speichern 2. Versuch");
                                            fWritingErrorDetected = false;

                                            KNXFloat neu = new KNXFloat((UInt16)Convert.ToInt16(_DeviceParameter.Value));
                                            textbox.Text = String.Format("{0:G10}", neu.GetFloat());
                                        }
                                        catch (COMException exception)
                                        {
                                            Log_Error("ParameterValue schreiben erneut fehlgeschlagen, Name: " + _DeviceParameter.Name + " Value: "  + _DeviceParameter.Value);
                                            MessageBox.Show("Error writing Database Value!\r\n\r\n" + exception.Message,
                                                "Warning",
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);

                                            // After a second failed write the box falls back to
                                            // the value still stored.
                                            knxvalue = new KNXFloat((UInt16)Convert.ToInt16(_DeviceParameter.Value));
                                            textbox.Text = String.Format("{0:G10}", knxvalue.GetFloat());
                                        }
                                    }
                                    if (_DeviceParameter.Parameter.DependentParameters.Count > 0 & !fWritingErrorDetected)
                                    {
                                        this.UpdateSelectedNode();
                                    }
                                    break;
                                case DialogResult.No:
                                    Log_Info("Verbundene Objekte vorhanden und löschen nicht erlaubt");
                                    knxvalue = new KNXFloat((UInt16)Convert.ToInt16(_DeviceParameter.Value));
                                    textbox.Text = String.Format("{0:G10}", knxvalue.GetFloat());
                                    break;
                            }
                        }
                        break;
                    default:
                        // Float types with any other name prefix are neither checked nor saved.
                        break;
                }
                break;
                case EtecBaseType.etString:
                // These flags mark parameters whose text also affects the tree: the names
                // NameRaum1 through NameRaum8, and the name Bezeichnung.
                bool fNameRoom = false;
                bool fName = false;
                // Nothing happens when the text equals the stored value, and in that case
                // CheckParameters is not asked either.
                if (textbox.Text != Convert.ToString(_DeviceParameter.Value))
                {
                    for (int i = 1; i <= 8; i++)
                    {
                        if (_DeviceParameter.Parameter.Name == "NameRaum" + i.ToString())
                        {
                            fNameRoom = true;
                        }
                    }
                    if (_DeviceParameter.Parameter.Name == "Bezeichnung")
                    {
                        fName = true;
                    }
                    DialogResult dialogResult = CheckParameters(_DeviceParameter.Parameter);
                    switch (dialogResult)
                    {
                        case DialogResult.Yes:
                            Log_Info("keine verbundenen Objekte vorhanden oder löschen erlaubt");
                            try
                            {
                                Log_Info("Vor Para speichern Text");
                                // The text is written as typed. Its length was bounded by
                                // MaxLength, and its width by textBox_TextChanged while it was
                                // typed.
                                _DeviceParameter.Value = textbox.Text;
                                Log_Info("Nach Para speichern");
                            }
                            catch(COMException)
                            {
                                Log_Error("ParameterValue schreiben fehlgeschlagen, Name: " + _DeviceParameter.Name + " Value: " + _DeviceParameter.Value);
                                fWritingErrorDetected = true;
                            }
                            if(fWritingErrorDetected)
                            {
                                try
                                {
                                    Log_Info("Vor Para speichern Text 2. Versuch");
                                    _DeviceParameter.Value = textbox.Text;
                                    Log_Info("Nach Para speichern 2. Versuch");
                                    fWritingErrorDetected = false;
                                }
                                catch (COMException exception)
                                {
                                    Log_Error("ParameterValue schreiben erneut fehlgeschlagen, Name: " + _DeviceParameter.Name + " Value: "  + _DeviceParameter.Value);
                                    MessageBox.Show("Error writing Database Value!\r\n\r\n" + exception.Message,
                                        "Warning",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);

                                    // After two failed writes the box shows the stored text again.
                                    textbox.Text = Convert.ToString(_DeviceParameter.Value);
                                }
                            }
                            // Here | and && mix. The refresh happens when there are dependent
                            // parameters or a room name, and only once the text is stored.
                            if ((_DeviceParameter.Parameter.DependentParameters.Count > 0 | fNameRoom) && !fWritingErrorDetected)
                            {
                                this.UpdateSelectedNode();
                            }

                            if (fName && !fWritingErrorDetected)
                            {
                                // For Bezeichnung, the label of the selected tree node is rebuilt
                                // from the parameter that the node's tag key points to, not from
                                // the edited parameter, followed by " : " and the new text.
                                IDeviceParameters devparameters = _theDevice.DeviceParameters;

                                TreeNode selectNode = this.SelectedNode;
                                LkUiTagDataNode tag = (LkUiTagDataNode)selectNode.Tag;
                                IDeviceParameter devPara = GetDeviceParameterFromKey(tag._sKey, devparameters);
                                IUIParameter para = devPara.Parameter;

                                // With m_fShowParamIDs set, the label starts with the display
                                // order and unique number, e.g. "3 1204 ", before the description.
                                if (m_fShowParamIDs)
                                {
                                    string sHeadLine = Convert.ToString(para.DisplayOrder) + " " +
                                     Convert.ToString(para.UniqueNumber) + " ";
                                    selectNode.Text = sHeadLine + para.Description + " : " + textbox.Text;
                                }
                                else
                                {
                                    selectNode.Text = para.Description + " : " + textbox.Text;
                                }
                            }
                            break;
                        case DialogResult.No:
                            Log_Info("Verbundene Objekte vorhanden und löschen nicht erlaubt");
                            textbox.Text = Convert.ToString(_DeviceParameter.Value);
                            break;
                    }
                }
                break;
            // Enum text boxes are neither checked nor saved.
            case EtecBaseType.etEnum:
                break;
            default:
                throw new Exception("Ungültiger EtecBaseType");
            }
            this.Cursor = oldCursor;
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Ende");
        }

        private void textBox_TextChanged(object sender, System.EventArgs e)
        {
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Start");
            Cursor oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            TextBox textbox = (TextBox)sender;
            LkUiTagDataControl theTagData = (LkUiTagDataControl)textbox.Tag;
            IDeviceParameter _DeviceParameter = theTagData._DeviceParameter;
            IParameterType _ParameterType = _DeviceParameter.Parameter.ParameterType;

            // UInt32.MaxValue stands for no limit until the description provides one.
            uint nMaxPixelLength = UInt32.MaxValue;
            bool fErr = false;

            switch (_ParameterType.BaseType)
            {
                case EtecBaseType.etFloat32:
                    break;
                case EtecBaseType.etFloat64:
                    break;
                case EtecBaseType.etInt32:
                    break;
                case EtecBaseType.etInt64:
                    break;
                case EtecBaseType.etString:
                    // The width is checked only while the text differs from the stored value, so
                    // stored text that is already too wide is left alone.
                    if (textbox.Text != Convert.ToString(_DeviceParameter.Value))
                    {
                        try
                            {
                            // For strings the type description holds the maximum width in pixels
                            // as a plain unsigned number. Text that doesn't parse is logged and
                            // turns the check off, and a width of 0 also means no limit.
                            nMaxPixelLength = Convert.ToUInt32((_ParameterType.Description));
                            Log_Info("nMaxPixelLength: " + Convert.ToString(nMaxPixelLength) + " " + _DeviceParameter.Name + ", " + _ParameterType.Name);
                        }
                        catch (Exception e1)
                        {
                            Log_Warning("Pixellänge konnte nicht ermittelt werden, Name: " + _DeviceParameter.Name + ", " + _ParameterType.Name + ", Info: " + e1.Message);
                            fErr = true;
                        }

                        if (!fErr && nMaxPixelLength != 0)
                        {
                            // When the measured width is too large, the last character is removed,
                            // wherever the caret was; the caret then moves to the end and a beep
                            // sounds. Setting Text raises TextChanged again, so the check repeats
                            // until the text fits or equals the stored value.
                            if (CheckRealStrLen(textbox, nMaxPixelLength))
                            {
                            }
                            else
                            {
                                textbox.Text = textbox.Text.Remove(textbox.Text.Length - 1, 1);
                                textbox.Select(textbox.Text.Length, 0);
                                Beep(440, 75);
                            }
                        }
                    }
                    break;
                case EtecBaseType.etEnum:
                    break;
                default:
                    throw new Exception("Ungültiger EtecBaseType");
            }
            this.Cursor = oldCursor;
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Ende");
        }

        /// <summary>
        /// The width is measured with Graphics.MeasureString in the font picked by
        /// UpdateCharSetInfo from m_sFont and m_nFontSize, not in the box's own Font, so
        /// textBox_Enter must already have run for this box.
        /// </summary>
        private bool CheckRealStrLen(TextBox _textBox, uint _nLength)
        {
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Start");
            bool fOk = true;
            int  nBreite = 0;
            using Graphics gr = _textBox.CreateGraphics();
            SizeF size = new SizeF(0,0);

            using System.Drawing.Font font = new System.Drawing.Font(m_sFont, (float)m_nFontSize);
            size = gr.MeasureString(_textBox.Text, font);
            // Convert.ToInt32 rounds half to even, so a width of 120.5 becomes 120 and passes a
            // limit of 120, while 120.6 becomes 121 and fails.
            nBreite = Convert.ToInt32(size.Width);

	        if(((uint)nBreite) > _nLength)
            {
                fOk = false;
            }

            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Ende");
            return fOk;
        }

        /// <summary>
        /// Counts width from per-byte widths instead of measuring. The text is encoded with
        /// Encoding.Default and the width of each byte from GetPixelWidth is added up, so a
        /// character encoded as several bytes counts once per byte.
        /// </summary>
        private bool CheckRealStrLen(string _sText, uint _nLength)
        {
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Start");
            bool fOk = true;
            uint nPixel = 0;

            byte[] bytes = System.Text.Encoding.Default.GetBytes(_sText);
            foreach (byte bch in bytes)
            {
                nPixel += GetPixelWidth(bch);
            }

            // Example: five bytes of the fixed width count 8 each, so their 40 pixels pass a limit
            // of 40 and fail a limit of 39.
            if(((uint)nPixel) > _nLength)
            {
                fOk = false;
            }

            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Ende");
            return fOk;
        }

        private uint GetPixelWidth(byte _ch)
        {
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Start");
            // Every width gets one more pixel at the end, so a character set that matches no case
            // yields 1.
            uint nWidth = 0;
            byte first = 0;
            byte index = 0;
            byte ch= _ch;

            switch(m_eCharSet)
            {
            // The cp1250 and cp1251 variants and cpUnknown use a fixed width of 7, which becomes
            // 8.
            case LkCharSet.cp1250_0:
                nWidth = 7;
                break;
            case LkCharSet.cp1250_1:
                nWidth = 7;
                break;
            case LkCharSet.cp1250_2:
                nWidth = 7;
                break;
            case LkCharSet.cp1251_0:
                nWidth = 7;
                break;
            case LkCharSet.cp1251_1:
                nWidth = 7;
                break;
            case LkCharSet.cp1251_2:
                nWidth = 7;
                break;
            case LkCharSet.cp1252_0:
                nWidth = 7;
                // For the cp1252 variants the width comes from the Data table of the matching
                // class. Element 4 is subtracted from the byte and 6 is added, and both steps wrap
                // modulo 256 through the byte casts; if element 4 held 32, byte 65 would read
                // element 39. The 7 set above is overwritten.
                first = ZeichensatzJungCP1252_0.Data[4];
                index = (byte)((byte)(ch - first) + 6);
                nWidth = ZeichensatzJungCP1252_0.Data[index];
                break;
            case LkCharSet.cp1252_1:
                first = ZeichensatzJungCP1252_1.Data[4];
                index = (byte)((byte)(ch - first) + 6);
                nWidth = ZeichensatzJungCP1252_1.Data[index];
                break;
            case LkCharSet.cp1252_2:
                first = ZeichensatzJungCP1252_2.Data[4];
                index = (byte)((byte)(ch - first) + 6);
                nWidth = ZeichensatzJungCP1252_2.Data[index];
                break;
            case LkCharSet.cpUnknown:
                nWidth = 7;
                break;
            }
            nWidth += 1;
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Ende");
            return nWidth;
        }

        private bool UpdateCharSetInfo(IDeviceParameter _parameter)
        {
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Start");
            // The font size is reset to 12 on every call. Only string types pick a font from their
            // type name; other types keep the font name left by the last call.
            m_nFontSize = 12;
            bool fOk = false;

            IParameterType parameterType = _parameter.Parameter.ParameterType;
            if(parameterType.BaseType == EtecBaseType.etString)
            {
                // The same 11-character prefix match is used. "Type_Text1_" and "Type_Text2_" get
                // size 10, while "Type_Text0_" and every other string type get size 12, all with
                // the same font name; m_eCharSet is not changed here.
                int nLen = Math.Min(parameterType.Name.Length, "Type_LFloat".Length);
                string sType = parameterType.Name.Substring(0, nLen);
                switch(sType)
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
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Ende");
            return fOk;
        }

        //Called if we enter a parameter field
        
        private void textBox_Enter(object sender, System.EventArgs e)
        {
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Start");
            TextBox textbox = (TextBox)sender;
            LkUiTagDataControl theTagData = (LkUiTagDataControl)textbox.Tag;
            IDeviceParameter _DeviceParameter = theTagData._DeviceParameter;

            // DisplayHelp and UpdateCharSetInfo run on every entry, so the help and the font used
            // by CheckRealStrLen follow the box that has focus.
            bool fOk = true;
            // CONTEXT HELP FOR SELECTED PARAMETER
            DisplayHelp(_DeviceParameter);
            // GET FONT AND FONT-DATA FOR SELECTED PARAMETER
            fOk = UpdateCharSetInfo(_DeviceParameter);
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Ende");
        }

// END TEXTFIELD


// START COMBOBOX

        public ComboBox CreateComboBox(LkPanelPosition _PanelPos, ref IDeviceParameter _parameter, int _nIndex)
        {
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Start");

            ParameterType parameterType = (ParameterType)_parameter.Parameter.ParameterType;

            object item;

            ComboBox comboBox = new ComboBox();
            ArrayList aList = new ArrayList();

            Log_Info("Parametertyp: " + ((IParameterType)parameterType).Name);
            // All enum values of the type are collected and sorted with LkIUiEnumSortLess before
            // they are added, so the list order comes from that comparer rather than from the
            // database.
            foreach(IParameterEnumValue parameter in (IParameterEnumValues)((IParameterType)parameterType).ParameterEnumValues)
            {
                aList.Add(parameter);
                Log_Info(parameter.DisplayedValue);
            }
            aList.Sort(new LkIUiEnumSortLess());
            Log_Info("Sortiert: ");
            foreach(IParameterEnumValue parameter in aList)
            {
                // With a DBNull stored value no item is added, and the text is set to "####" once
                // per enum value. Otherwise each displayed value is added, and the one whose
                // RealValue equals the stored integer is selected: stored 2 selects the entry with
                // RealValue 2, and if none matches nothing is selected.
                if(_parameter.Value.Equals(DBNull.Value) != true )
                {
                    item = parameter.DisplayedValue;
                    Log_Info(parameter.DisplayedValue);

                    comboBox.Items.Add(item);
                    if (Convert.ToInt32(_parameter.Value) == parameter.RealValue)
                    {
                        comboBox.Text = parameter.DisplayedValue;
                        comboBox.SelectedItem = item;
                    }
                }
                else
                {
                    comboBox.Text = "####";
                }
            }
            comboBox.BackColor = SystemColors.Info;
            comboBox.Dock = DockStyle.Top;
            // DropDownList lets the user pick only listed values, never free text.
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // The Tag carries the parameter so the combo-box handlers can tell which parameter a
            // box edits.
            comboBox.Tag = new LkUiTagDataControl(_parameter);
            comboBox.TabIndex = _nIndex;

            // Read-only parameters are only disabled; unlike text boxes, their colours are not
            // changed.
            if(_parameter.Parameter.LowAccess == EtecParameterAccessRight.etParameterAccessRead)
            {
                comboBox.Enabled = false;
            }
            // The handlers are attached after the initial selection, so setting SelectedItem above
            // does not fire comboBox_SelectedIndexChanged.
            comboBox.Leave += new EventHandler(this.comboBox_Leave);
            comboBox.Enter += new EventHandler(this.comboBox_Enter);
            comboBox.SelectedIndexChanged += new EventHandler(this.comboBox_SelectedIndexChanged);

            // Placement follows the same panel rule as for text boxes, including the message for
            // an unknown position.
            switch (_PanelPos)
            {
            case LkPanelPosition.ppNames:
                panelNames.Controls.Add(comboBox);
                break;
            case LkPanelPosition.ppValues:
                panelValues.Controls.Add(comboBox);
                break;
            default:
                string msg = "Invalid LkPanelPosition Value";
                Log_Error(msg);
                MessageBox.Show(msg);
                break;
            }
            Log_Info("Function " + new System.Diagnostics.StackFrame().GetMethod().Name + "(...) Ende");
            return comboBox;
        }
    }
}
