/*
 * Shows a borderless splash window with the plugin's product name and file version, both read from
 * the running assembly, and a picture loaded from a PNG file that sits next to that assembly. The
 * constructor loads the picture and then grows the form by the difference between the picture and
 * its box. After that, callers drive the window through the label and progress-bar methods. Every
 * method logs Start and Ende lines through the parent dialog, so a non-null parent is required
 * before anything else runs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics;


namespace ZALNOVIO.RCSPlugin0
{
  /// <summary>
  /// Startbildschirm des Plugins mit Version und Fortschrittsanzeige
  /// </summary>
  [ComVisible(false)]
  public class FormStart : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Label labelProgress;
    private System.Windows.Forms.ProgressBar progressBarStart;
    private System.Windows.Forms.PictureBox pictureBox1;
    public string m_sVersion;
    FormLkUiPlugInDialog ParentWindow;
    //============================================================================
    public FormStart( FormLkUiPlugInDialog _Parent )
    {
      ParentWindow = _Parent;
      // For a constructor the current frame's method name is the runtime name ".ctor", not
      // "FormStart"; the same Start and Ende pair brackets every public method below.
      ParentWindow.Log_Info( "Function " + new StackFrame().GetMethod().Name + "(...) Start" );
      ParentWindow.Log_Info( "Konstruktor FormStart" );
      ParentWindow.Log_Info( "Vor InitializeComponent()" );
      InitializeComponent();
      ParentWindow.Log_Info( "Nach InitializeComponent()" );

      // PluginVersion lesen und anzeigen
      string sPath = this.GetType().Assembly.Location;
      // Name and version come from the version resource of the assembly file itself, so the
      // designer's default Text "RCD FD" is always replaced here.
      FileVersionInfo myFileVersion = FileVersionInfo.GetVersionInfo( sPath );
      string sPluginVersion = myFileVersion.FileVersion; // Version number
      string sPluginName = myFileVersion.ProductName; // Product name
      ParentWindow.Log_Info( "PluginVersion: " + sPluginVersion );
      this.Text = sPluginName;
      m_sVersion = sPluginName + " " + sPluginVersion;
      labelProgress.Text = sPluginName + "  Version: " + sPluginVersion;

      string fullpath = Path.ChangeExtension( this.GetType().Assembly.Location, "png" );
      // The picture path is the assembly path with "Splash" put before a new .png extension, for
      // example Plugin.dll becomes PluginSplash.png in the same folder.
      fullpath = fullpath.Insert( fullpath.LastIndexOf( '.' ), "Splash" );
      string msg;
      try
      {
        // Only a bad image format (either exception below) and a missing file are handled here;
        // any other load failure leaves the constructor with that exception.
        pictureBox1.Load( fullpath );
      }
      catch( Exception e ) when( e is OutOfMemoryException || e is ArgumentException )
      { // Either not a picture, or unsupported picture type
        pictureBox1.Image = pictureBox1.ErrorImage;
        msg = "Unable to load picture" + "\r\n\r\n" + fullpath + "\r\n\r\nWrong type?";
        MessageBox.Show(msg, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      catch( FileNotFoundException ex )
      { // File might have been moved or deleted
        pictureBox1.Image = pictureBox1.ErrorImage;
        msg = "Unable to load picture" + "\r\n\r\n" + ex.Message;
        MessageBox.Show( msg, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
      }
      // Adds the gap between the loaded image and its box to the form, for example a 500x400 image
      // in the 394x349 box grows the form by 106x51. On a load failure the error image is used for
      // this instead.
      Size imageSize = pictureBox1.Image.Size - pictureBox1.Size;
      Size += imageSize;

      ParentWindow.Log_Info( "Konstruktor FormStart" );
      ParentWindow.Log_Info( "Function " + new StackFrame().GetMethod().Name + "(...) Ende" );
    }
    //============================================================================
    protected override void Dispose( bool disposing )
    {
      // Only an explicit Dispose releases the designer container; base.Dispose then disposes the
      // child controls.
      if( disposing )
      {
        if( components != null )
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.ComponentModel.Container components = null;

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStart));
      this.labelProgress = new System.Windows.Forms.Label();
      this.progressBarStart = new System.Windows.Forms.ProgressBar();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // labelProgress
      // 
      this.labelProgress.BackColor = System.Drawing.Color.Transparent;
      this.labelProgress.Dock = System.Windows.Forms.DockStyle.Fill;
      this.labelProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelProgress.ForeColor = System.Drawing.SystemColors.ControlText;
      this.labelProgress.Location = new System.Drawing.Point(3, 355);
      this.labelProgress.Name = "labelProgress";
      this.labelProgress.Size = new System.Drawing.Size(394, 25);
      this.labelProgress.TabIndex = 0;
      this.labelProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // progressBarStart
      // 
      this.progressBarStart.Dock = System.Windows.Forms.DockStyle.Fill;
      this.progressBarStart.Location = new System.Drawing.Point(3, 383);
      this.progressBarStart.Name = "progressBarStart";
      this.progressBarStart.Size = new System.Drawing.Size(394, 14);
      this.progressBarStart.TabIndex = 1;
      // 
      // pictureBox1
      // 
      this.pictureBox1.BackColor = System.Drawing.Color.LawnGreen;
      this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pictureBox1.ErrorImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.ErrorImage")));
      this.pictureBox1.Location = new System.Drawing.Point(3, 3);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(394, 349);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.pictureBox1.TabIndex = 2;
      this.pictureBox1.TabStop = false;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.progressBarStart, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.labelProgress, 0, 1);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 3;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(400, 400);
      this.tableLayoutPanel1.TabIndex = 3;
      // 
      // FormStart
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.AutoSize = true;
      this.ClientSize = new System.Drawing.Size(400, 400);
      this.ControlBox = false;
      this.Controls.Add(this.tableLayoutPanel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Name = "FormStart";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "RCD FD";
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion
    //============================================================================
    /// <summary>
    /// Label mit Text setzen
    /// </summary>
    public void SetLabelProgressText( string _sText )
    {
      ParentWindow.Log_Info( "Function " + new StackFrame().GetMethod().Name + "(...) Start" );
      labelProgress.Text = _sText;
      // Refresh repaints at once, so the new text appears even while the calling thread keeps the
      // message loop from running.
      labelProgress.Refresh();
      ParentWindow.Log_Info( "Function " + new StackFrame().GetMethod().Name + "(...) Ende" );
    }
    //============================================================================
    /// <summary>
    /// Text zurückgeben
    /// </summary>
    public string GetLabelProgressText()
    {
      ParentWindow.Log_Info( "Function " + new StackFrame().GetMethod().Name + "(...) Start" );
      // The repaint has no effect on the returned text, which is the label's current value.
      labelProgress.Refresh();
      ParentWindow.Log_Info( "Function " + new StackFrame().GetMethod().Name + "(...) Ende" );
      return labelProgress.Text;
    }
    //============================================================================
    /// <summary>
    /// Text an Label anhängen
    /// </summary>
    public void AddLabelProgressText( string _sText )
    {
      ParentWindow.Log_Info( "Function " + new StackFrame().GetMethod().Name + "(...) Start" );
      // Appends with no separator, so callers must include their own spacing or line breaks.
      labelProgress.Text = labelProgress.Text + _sText;
      labelProgress.Refresh();
      ParentWindow.Log_Info( "Function " + new StackFrame().GetMethod().Name + "(...) Ende" );
    }
    //============================================================================
    /// <summary>
    /// ProgressBarStart setzen
    /// </summary>
    public void SetProgressBarStart( int _nValue )
    {
      ParentWindow.Log_Info( "Function " + new StackFrame().GetMethod().Name + "(...) Start" );
      // Value must lie within Minimum..Maximum, which stay at the ProgressBar defaults of 0..100;
      // any other value throws ArgumentOutOfRangeException.
      progressBarStart.Value = _nValue;
      progressBarStart.Refresh();
      ParentWindow.Log_Info( "Function " + new StackFrame().GetMethod().Name + "(...) Ende" );
    }
    //============================================================================
    /// <summary>
    /// ProgressBarStart erhöhen
    /// </summary>
    public void IncrementProgressBarStart( int _nValue )
    {
      ParentWindow.Log_Info( "Function " + new StackFrame().GetMethod().Name + "(...) Start" );
      // Unlike setting Value, Increment clamps at Minimum and Maximum, so a step past 100 leaves
      // the bar full instead of throwing.
      progressBarStart.Increment( _nValue );
      progressBarStart.Refresh();
      ParentWindow.Log_Info( "Function " + new StackFrame().GetMethod().Name + "(...) Ende" );
    }
    //============================================================================
  }

}
