/*
 * Windows Forms dialog that checks a device and then loads data into it through a
 * device-management COM object. The caller sets _theDevice and m_sFilenameText before the Download
 * button is clicked. The click handler then connects, checks the mask version, a hardware-type
 * property and the application load state, and stops the application. It reads the data file and
 * an optional charset file named after the data file's first two bytes, and hands each to
 * DoDownload, which sends 10-byte load telegrams through WriteProp. The form is also the
 * IHawkUICallback, so status and error text from the device object appear in labelDescription.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using EIBA.Interop.EtecDOM;
using EIBA.Interop.EtecFwk;
using EIBA.Interop.EtecHawk;


namespace ZALNOVIO.RCSPlugin0
{
	/// <summary>
	/// Summary description for FormLDC.
	/// </summary>
	public class FormLDC : System.Windows.Forms.Form , IHawkUICallback
	{
		private System.Windows.Forms.Label labelDescription;

		//-------------------------------------------------------------
		// Member Variablen
		//-------------------------------------------------------------
		public EIBA.Interop.EtecDOM.IDevice	_theDevice = null;

		/// <summary>
		/// Created on the first successful setup and then shared by buttonDownload_Click and
		/// DoDownload; DoDownload assumes it is already set and connected.
		/// </summary>
		private IDeviceManagement _deviceManagement = null;

		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonDownload;
		/// <summary>
		/// Every method here logs through this parent, so it must be non-null from construction on.
		/// </summary>
		private FormLkUiPlugInDialog ParentWindow;

		private System.Windows.Forms.ProgressBar progressBarDownload;
		private System.Windows.Forms.Button button1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Path of the data file; opened with FileMode.Open, so an empty or missing path ends the
		/// download with the exception message in a box.
		/// </summary>
		public string m_sFilenameText = "";

		public FormLDC(FormLkUiPlugInDialog _Parent)
		{
			ParentWindow = _Parent;

			// new StackFrame() describes the current frame, so the logged name is that of the
			// running method (".ctor" here).
			ParentWindow.Log_Info("Function " + (new StackFrame()).GetMethod().Name + "(...) Start");
			ParentWindow.Log_Info("Starte Konstruktor FormLDC");

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ParentWindow.Log_Info("Function " + (new StackFrame()).GetMethod().Name + "(...) Ende");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed when called from Dispose(); the finalizer path
			// (disposing false) goes straight to the base class.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelDescription = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonDownload = new System.Windows.Forms.Button();
			this.progressBarDownload = new System.Windows.Forms.ProgressBar();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();

			//
			// labelDescription
			//
			this.labelDescription.BackColor = System.Drawing.SystemColors.Control;
			this.labelDescription.Location = new System.Drawing.Point(29,76);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(197, 23);
			this.labelDescription.TabIndex = 2;
			//
			// buttonOK
			//
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(283,102);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonDownload.Location = new System.Drawing.Point(32,102);
			this.buttonDownload.Name = "buttonDownload";
			this.buttonDownload.Size = new System.Drawing.Size(75, 23);
			this.buttonDownload.TabIndex = 41;
			this.buttonDownload.Text = "Download";
			this.buttonDownload.Click += new System.EventHandler(this.buttonDownload_Click);
			this.progressBarDownload.Location = new System.Drawing.Point(32,30);
			this.progressBarDownload.Name = "progressBarDownload";
			this.progressBarDownload.Size = new System.Drawing.Size(326, 23);
			this.progressBarDownload.Step = 100;
			this.progressBarDownload.TabIndex = 42;
			this.button1.Location = new System.Drawing.Point(164,96);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75,23);
			this.button1.TabIndex = 43;
			this.button1.Text = "button1";
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			//
			// FormLDC
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(388,159);
			this.ControlBox = false;
			this.Controls.Add(this.button1);
			this.Controls.Add(this.progressBarDownload);
			this.Controls.Add(this.buttonDownload);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.labelDescription);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.Name = "FormLDC";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Service Download";
			this.ResumeLayout(false);

		}
		#endregion


		#region IHawkUICallback Member Functions
		public void QueryContinue()
		{
		}//QueryContinue

		/// <summary>
		/// Only the status text is shown; the progress counts are ignored, so the bar is driven
		/// solely by SetProgressDownload.
		/// </summary>
		public void OnProgress ( uint ulProgress,  uint ulProgressMax, uint ulStatusCode, string szStatusText )
		{
			labelDescription.Text = szStatusText;
		}//OnProgress

		public void OnError ( int hr, IErrorInfo pErrorInfo, uint uMbType )
		{
			// With error info the device object's own description is shown; otherwise only the raw
			// code is formatted.
			if(pErrorInfo != null)
			{
				string strDescription = "";
				pErrorInfo.GetDescription(out strDescription);
				labelDescription.Text = strDescription;
			}
			else
			{
				// Casting to uint keeps negative HRESULTs readable in hex, e.g. hr = -2147467259
				// gives "HRESULT: 80004005".
				labelDescription.Text = "HRESULT: " + ((uint)hr).ToString("X8");
			}
		}//OnError

		public void GetLCID(out uint plcid)
		{
			// Reports LCID 0 to the device object.
			plcid = 0;
		}//GetLCID

		#endregion


		#region Utility Functions
		/// <summary>
		/// Gets the highword of a 32-bit dword
		/// </summary>
		/// <param name="_DWord"></param>
		/// <returns></returns>
		public static ushort HiWord(uint _DWord)
		{
			// Shift then mask keeps bits 16..31, e.g. 0x0001F400 gives 0x0001.
			return (ushort)((_DWord >> 16) & 0xFFFF);
		}//HiWord

		/// <summary>
		/// Gets the lowword of a 32-bit dword.
		/// </summary>
		/// <param name="_DWord"></param>
		/// <returns></returns>
		public static ushort LoWord(uint _DWord)
		{
			// The narrowing cast keeps only bits 0..15, e.g. 0x0001F400 gives 0xF400.
			return (ushort)(_DWord);
		}//LoWord

		/// <summary>
		/// Gets the highbyte of a 16-bit word
		/// </summary>
		/// <param name="_Word"></param>
		/// <returns></returns>
		public static byte HiByte(ushort _Word)
		{
			// Example: 0xF400 gives 0xF4.
			return (byte)((_Word >> 8) & 0xFF);
		}//HiByte

		/// <summary>
		/// Gets the lowbyte word.
		/// </summary>
		/// <param name="_Word"></param>
		/// <returns></returns>
		public static byte LoByte(ushort _Word)
		{
			return (byte)(_Word);
		}//LoByte

		public static string Dump(byte[] Data)
		{
			// Dumps the whole array from offset 0; a null array throws on Data.Length.
			return Dump(ref Data, Data.Length, 0);
		}//Dump

		/// <summary>
		/// Hex-dumps cbData bytes starting at _wOffset, 16 per line, each line prefixed with the
		/// absolute offset. Example: 20 bytes from offset 0 give "0000: " plus 16 bytes, a line
		/// break, then "0010: " plus 4 bytes. The caller must keep _wOffset + cbData within the
		/// array, or indexing throws.
		/// </summary>
		public static string Dump(ref byte[] Data, int cbData, ushort _wOffset)
		{
			string strReturn = "";
			int iByteCounter = 0;
			int i = 0;
			while(cbData > 0) 
			{
				if(i == 0) strReturn+= String.Format("{0:X4}: ",_wOffset + iByteCounter);
				strReturn+= String.Format("{0:X2} ",Data[_wOffset + iByteCounter]);
				iByteCounter++;
				i++;
				if(i >= 16)
				{
					strReturn+= "\r\n";
					i = 0;
				}
				cbData--;
			}
			return strReturn;
		}//Dump

		#endregion

		#region Form Events
		
		private void button1_Click(object sender, System.EventArgs e)
		{
		}//button1_Click
		
		private void buttonDownload_Click(object sender, System.EventArgs e)
		{
			ParentWindow.Log_Info("Function " + (new StackFrame()).GetMethod().Name + "(...) Start");

			// Both buttons stay disabled while the blocking work runs on the UI thread and are
			// enabled again in finally.
			buttonDownload.Enabled = false;
			buttonOK.Enabled = false;
			SetProgressDownload(0);

			bool bConnected = false;

			byte bObjectIndex			= 0;
			byte bPropertyID			= 0;
			int nElementIndex		= 0;
			ushort wNumElements		= 0;
			ushort wStartElement	= 0;
			uint dwFlags			= 0;
			byte[] bPropData			= new byte[10];
			byte[] bAbortCode			= new byte[10];

			
			// The abort-code buffer starts as 0xFF in every byte, while the data buffer starts at
			// zero.
			for(int i = 0; i < 10; i++) bPropData[i] = 0;
			for(int i = 0; i < 10; i++) bAbortCode[i] = 0xFF;


			// Forces the disabled buttons and the reset bar to paint before the long synchronous
			// work starts.
			this.Update();
			try 
			{
				// Built once and reused on later clicks; kept only once its access target and
				// callback are set, so a click whose setup failed builds it again. _theDevice must
				// be set before, since its individual address fixes the access target.
				if(_deviceManagement == null)
				{
					IDeviceManagement deviceManagement = new DeviceManagementClass();
					IDeviceManagementInit deviceMgrInit = (IDeviceManagementInit)deviceManagement;

					DEVICE_ACCESS access = new DEVICE_ACCESS();
					access.dwAccessKey  = 0xFFFFFFFF;
					access.eAccess = DEVICE_ACCESS_TYPE.DEVICE_ACCESS_TYPE_DEVICE_ADDRESS;
					access.wIndividualAddr = Convert.ToUInt16(_theDevice.IndividualAddress);
					deviceMgrInit.SetAccess(access,0);

					deviceMgrInit.SetCallback(this);
					_deviceManagement = deviceManagement;
				}

				_deviceManagement.Connect();
				// Set only after Connect returns, so finally restarts and disconnects only a
				// session that was really opened.
				bConnected = true;
				SetProgressDownload(20);

				//Maskenversion holen
				IntPtr pObj = IntPtr.Zero;
				// Yields the GUID of the IDeviceDescriptor interface type, used as the interface
				// ID for the request.
				Guid ThelidDevice = Marshal.GenerateGuidForType(typeof(IDeviceDescriptor));
				_deviceManagement.GetDeviceDescriptor(ref ThelidDevice, out pObj);

				Object oObj = Marshal.GetObjectForIUnknown(pObj);
				// The runtime wrapper from GetObjectForIUnknown holds its own reference, so the
				// one returned through pObj is released at once.
				Marshal.Release(pObj);
				ArrayList arrObjIndex = new ArrayList();

				ushort iMaskenVersionT6 = 0x705;
				ushort iMaskenVersion = 0;

				if (oObj is IDeviceDescriptor)
				{
					IDeviceDescriptor Device = (IDeviceDescriptor)(oObj);
					Device.GetMaskVersion(out iMaskenVersion);
				}
				// If the returned object isn't an IDeviceDescriptor, iMaskenVersion stays 0 and
				// this check fails as well.
				if (iMaskenVersion != iMaskenVersionT6) throw new Exception("ungültige Maskenversion");

				SetProgressDownload(40);

				//Kommunikationsobjekt Type, Mediumtype 6 Byte
				bObjectIndex = 0;
				bPropertyID = 78;
				nElementIndex = -1;
				wNumElements = 1;
				wStartElement = 1;
				dwFlags = 6;
				// The result lands in bPropData from index 0; only bytes 1 and 5 are tested below.
				_deviceManagement.ReadProp(	bObjectIndex,
												bPropertyID,
												nElementIndex,
												wNumElements,
												wStartElement,
												dwFlags,
												out bPropData[0]);

				//Abfrage, ob Hardwaretype geladen werden kann
				bool bHardwareTypeGeladen = false;
				if (bPropData[1] == 10)
				{
					if ((bPropData[5] == 65) || (bPropData[5] == 66) || (bPropData[5] == 67) || (bPropData[5] == 68) || (bPropData[5] == 69))
					{
						bHardwareTypeGeladen = true;
					}
				}
				SetProgressDownload(60);

				//Abbruch bei ungültigem Hardwaretype
				if (!bHardwareTypeGeladen) throw new Exception("ungültigerHardware-Type");


				//Abfrage ob ein Applikationsprogramm geladen ist
				bObjectIndex = 3;
				bPropertyID = 5;
				nElementIndex = -1;
				wNumElements = 1;
				wStartElement = 1;
				dwFlags = 1;
				_deviceManagement.ReadProp(	bObjectIndex,
												bPropertyID,
												nElementIndex,
												wNumElements,
												wStartElement,
												dwFlags,
												out bPropData[0]);

				//Abbruch falls Applikationsporgramm nicht geladen
				if(bPropData[0] != 1) throw new Exception("ungültiger Load-State der Applikation");
				// The application load-state property must read exactly 1 in its first byte, or
				// the download stops here.
				SetProgressDownload(80);

				_deviceManagement.Connect();
				SetProgressDownload(100);

				//Applikationsprogramm stoppen
				bObjectIndex = 5;
				bPropertyID = 205;
				nElementIndex = 26;
				wNumElements = 1;
				wStartElement = 1;
				dwFlags = 10;
				// dwFlags doubles as the byte count, clearing all 10 bytes of the buffer before
				// the first byte is set to 1.
				for(int i = 0; i < dwFlags; i++) bPropData[i] = 0;
				bPropData[0]	= 1;

				ParentWindow.Log_Info("StopApplication: " + Dump(bPropData));
				_deviceManagement.WriteProp(	bObjectIndex,
											bPropertyID,
											nElementIndex,
											wNumElements,
											wStartElement,
											dwFlags,
											ref bPropData[0],
											ref bAbortCode[0],
											WRITE_OPTIONS.WRITE_OPT_FLASH_WRITE | WRITE_OPTIONS.WRITE_OPT_FLASH_VERIFY);
				SetProgressDownload(25);

				//Zeichensatz laden
				byte[] arrChunkApp11PDTks1 = new byte[2100];
				uint dwAdresseStartApp11PDTks1 = 1536;
				byte[] arrPatchTxtStartApp11PDTks1 = new byte[8];
				byte[] arrChunkFlashDTks1 = new byte[2100];
				uint dwAdresseStartZeichensatzDTks1 = 2048;
				byte[] arrPatchFlashStartlangTxtDTks1 = new byte[8];

				string pathAssembly		= this.GetType().Assembly.Location;
				string pathApplication  = Path.GetDirectoryName(pathAssembly);

				string sFilenameApp		= m_sFilenameText;	
				//--------------------------------------------------------
				FileStream fileAngle	= new FileStream(sFilenameApp, FileMode.Open);
				// At most 2100 bytes are read; a shorter file leaves the rest of the chunk zero.
				int length = (int)(Math.Min (fileAngle.Length, arrChunkApp11PDTks1.Length));
				fileAngle.Read(arrChunkApp11PDTks1, 0, length);
				fileAngle.Close();

				bool bFlashSatzPatchLaden = false;
				string sSatznummer;
				byte bSatznummerMSB	= arrChunkApp11PDTks1[0];
				byte bSatznummerLSB	= arrChunkApp11PDTks1[1];
				ushort wSatznummerMSB	= (ushort)(bSatznummerMSB << 8);
				ushort wSatznummerLSB	= (ushort)(bSatznummerLSB);
				// The first two bytes form a big-endian number, e.g. 0x01, 0x02 give 258, which
				// becomes the decimal part of the charset file name.
				ushort wSatznummer		= (ushort)(wSatznummerMSB + wSatznummerLSB);
		
				sSatznummer = Convert.ToString(wSatznummer);
				// The charset file is looked for next to this assembly, under a fixed prefix, the
				// number and ".charset".
				string sFilenameFlash = pathApplication + "\\ZeichensatzGiraCP" + sSatznummer + ".charset";

				//Untere 8 Bytes zum Patchen von APP11-PDT in PatchArray sichern
				for(int i = 0; i < 8; i++)
				{
					// The first 8 bytes are saved for DoDownload's final patch step and zeroed in
					// the chunk, so the main pass sends zeros there first.
					arrPatchTxtStartApp11PDTks1[i] = arrChunkApp11PDTks1[i];
					arrChunkApp11PDTks1[i] = 0x00;
				}
				try
				{
					FileStream fileFlash = new FileStream(sFilenameFlash, FileMode.Open);
					length = (int)(Math.Min (fileFlash.Length, arrChunkFlashDTks1.Length));
					fileFlash.Read(arrChunkFlashDTks1, 0, length);
					fileFlash.Close();

					for(int i = 0; i < 8; i++)
					{
						arrPatchFlashStartlangTxtDTks1[i] = arrChunkFlashDTks1[i];
						// Here the saved head bytes are replaced with 0xFF rather than zero before
						// the main pass.
						arrChunkFlashDTks1[i] = 0xFF;
					}
					bFlashSatzPatchLaden = true;
				}
				catch(FileNotFoundException)
				{
					bFlashSatzPatchLaden = false;
				}

				//Flashsatz
				if(bFlashSatzPatchLaden == true)
				{
					dwAdresseStartZeichensatzDTks1 = 2048;
					// Runs before the data-file download; DoDownload takes 128000 as its start
					// address and 2048 as the length to send.
					DoDownload(arrChunkFlashDTks1, 128000, dwAdresseStartZeichensatzDTks1, arrPatchFlashStartlangTxtDTks1);
				}

				//APP11-PDT-ks1 ankündigen
				DoDownload(arrChunkApp11PDTks1, 119808, dwAdresseStartApp11PDTks1, arrPatchTxtStartApp11PDTks1);

			}
			catch (Exception ex)
			{
				// Every failure, including device errors and the checks above, ends here as a
				// message box.
				System.Windows.Forms.MessageBox.Show(ex.Message, "Error occurred!");
			}
			finally
			{
				buttonDownload.Enabled = true;
				buttonOK.Enabled = true;
				SetProgressDownload(0);
				// If setup failed before _deviceManagement was assigned, there is no session to
				// close.
				if(_deviceManagement != null)
				{
					if(bConnected == true)
						{
							//Zurücksetzen des LCs.
							_deviceManagement.Restart();

							//Verbindung zum Device beenden.
							_deviceManagement.Disconnect();
						}
				}
				bConnected = false;
			}
			// Reached after finally on both paths, since the catch above handles every Exception.
			buttonDownload.Enabled = true;
			buttonOK.Enabled = true;
			SetProgressDownload(0);
			bConnected = false;

			ParentWindow.Log_Info("Function " + (new StackFrame()).GetMethod().Name + "(...) Ende");
		}//buttonDownload_Click

		/// <summary>
		/// Sends DLData in 256-byte blocks starting at dwAdresseStart until nSizeDataArea bytes are
		/// covered. Each block is a Start telegram (0x02 plus address), 32 Load Data telegrams
		/// (0x03, block index, 8 bytes) and an End telegram (0x04). A last Start/Data/End sequence
		/// then writes arrPatch, which must hold at least 8 bytes, over the first 8 bytes at the
		/// start address. bDownloadOK is never changed, so the result is true whenever the method
		/// returns.
		/// </summary>
		private bool DoDownload(byte[] DLData, uint dwAdresseStart, uint nSizeDataArea, byte[] arrPatch)
		{
			ParentWindow.Log_Info("Function " + (new StackFrame()).GetMethod().Name + "(...) Start");

			bool bDownloadOK	= true;

			SetProgressDownload(0);

			//Iniatlisieren der Kommunikationsbuffer
			byte[] arrTelegrammRequest	= new byte[10];
			byte[] arrTelegrammAbortCode	= new byte[10];
			for(int i = 0; i < 10; i++) arrTelegrammRequest[i] = 0;
			for(int i = 0; i < 10; i++) arrTelegrammAbortCode[i] = 0xFF;

			byte bObjectIndex	= 5;
			byte bPropertyID	= 205;
			int nElementIndex	= 26;
			ushort wNumElements	= 1;
			ushort wStartElement	= 1;
			uint dwFlags		= 10;

			byte iByteZaehler	= 0;


			//Größe des Downloadfiles ermitteln in [Bytes]
			uint dwSizeData = Convert.ToUInt32(DLData.Length);

			// Einleitung angleichen
			uint dwCounter			= 0;
			uint dwStartAdresse		= dwAdresseStart;
			ushort wStartAdresseMSB	= 0;
			ushort wStartAdresseLSB  = 0;

			do 
			{
				//Transportlayerpräventivfehler umgehen
				//---------------------------------
				if((dwCounter + 256) < DLData.Length)
				{
					ParentWindow.Log_Info("LoadStart: " + Dump(ref DLData,256,(ushort)dwCounter));
				}
				//---------------------------------

				//LoadCommand "Start Loading"
				wStartAdresseMSB = HiWord(dwStartAdresse);
				wStartAdresseLSB = LoWord(dwStartAdresse);

				for(int i = 0; i < dwFlags; i++) arrTelegrammRequest[i] = 0;
				arrTelegrammRequest[0] = 0x02;
				// Only the low byte of the high word is sent, so the address goes out as three
				// bytes, e.g. 119808 = 0x0001D400 gives 01 D4 00 after the command byte 0x02.
				arrTelegrammRequest[1] = LoByte(wStartAdresseMSB);
				arrTelegrammRequest[2] = HiByte(wStartAdresseLSB);
				arrTelegrammRequest[3] = LoByte(wStartAdresseLSB);
				ParentWindow.Log_Info("LoadStart: " + Dump(arrTelegrammRequest));
				_deviceManagement.WriteProp(	bObjectIndex,
											bPropertyID,
											nElementIndex,
											wNumElements,
											wStartElement,
											dwFlags,
											ref arrTelegrammRequest[0],
											ref arrTelegrammAbortCode[0],
											WRITE_OPTIONS.WRITE_OPT_FLASH_WRITE | 
											WRITE_OPTIONS.WRITE_OPT_FLASH_VERIFY);

				//LoadCommand "Load Data"
				arrTelegrammRequest[0] = 0x03;
				iByteZaehler = 0;
				// 32 telegrams of 8 bytes each make 256 bytes, matching the 256 added to the
				// address per block.
				for(byte j = 0; j <= 31; j++)
				{
					arrTelegrammRequest[1] = j;
					//8 Byte Daten kopieren
					for(int i = 0; i < (dwFlags - 2); i++)
					{
						// Bytes past the end of DLData are sent as zero padding.
						if(i + dwCounter < dwSizeData)
						{
							arrTelegrammRequest[i + 2] = DLData[i + dwCounter];
						}
						else
						{
							arrTelegrammRequest[i + 2] = 0;
						}
					}
					ParentWindow.Log_Info("LoadData: " + Dump(arrTelegrammRequest));
					_deviceManagement.WriteProp(	bObjectIndex,
												bPropertyID,
												nElementIndex,
												wNumElements,
												wStartElement,
												dwFlags,
												ref arrTelegrammRequest[0],
												ref arrTelegrammAbortCode[0],
												WRITE_OPTIONS.WRITE_OPT_FLASH_WRITE | 
												WRITE_OPTIONS.WRITE_OPT_FLASH_VERIFY);
					// Uses the offset before this telegram's 8 bytes are added, e.g. 768 of 1536
					// gives 50, so the bar stays within its default 0..100 range.
					int iProzent = (int)((dwCounter * 100) / nSizeDataArea);
					SetProgressDownload(iProzent);

					iByteZaehler++;
					dwCounter = dwCounter + 8;
				}
					 
				//LoadCommand "End Loading"
				for(int i = 0; i < dwFlags; i++) arrTelegrammRequest[i] = 0;
				arrTelegrammRequest[0] = 0x04;
				ParentWindow.Log_Info("LoadStop: " + Dump(arrTelegrammRequest));
				_deviceManagement.WriteProp(	bObjectIndex,
											bPropertyID,
											nElementIndex,
											wNumElements,
											wStartElement,
											dwFlags,
											ref arrTelegrammRequest[0],
											ref arrTelegrammAbortCode[0],
											WRITE_OPTIONS.WRITE_OPT_FLASH_WRITE | 
											WRITE_OPTIONS.WRITE_OPT_FLASH_VERIFY);
						
				// The next block's Start telegram names an address 256 higher, matching the bytes
				// just sent.
				dwStartAdresse = dwStartAdresse + 256;
			} while(dwCounter < nSizeDataArea);



			//-----LoadCommand PatchStart -----
			dwStartAdresse		= dwAdresseStart;
			//LoadCommand "Start Loading"
			wStartAdresseMSB = HiWord(dwStartAdresse);
			wStartAdresseLSB = LoWord(dwStartAdresse);

			for(int i = 0; i < dwFlags; i++) arrTelegrammRequest[i] = 0;
			arrTelegrammRequest[0] = 0x02;
			arrTelegrammRequest[1] = LoByte(wStartAdresseMSB);
			arrTelegrammRequest[2] = HiByte(wStartAdresseLSB);
			arrTelegrammRequest[3] = LoByte(wStartAdresseLSB);
			ParentWindow.Log_Info("LoadStart: " + Dump(arrTelegrammRequest));
			_deviceManagement.WriteProp(	bObjectIndex,
										bPropertyID,
										nElementIndex,
										wNumElements,
										wStartElement,
										dwFlags,
										ref arrTelegrammRequest[0],
										ref arrTelegrammAbortCode[0],
										WRITE_OPTIONS.WRITE_OPT_FLASH_WRITE | 
										WRITE_OPTIONS.WRITE_OPT_FLASH_VERIFY);
			//LoadCommand "Load Data"
			arrTelegrammRequest[0] = 0x03;
			arrTelegrammRequest[1] = 0x00;

			// The 8 saved head bytes fill request bytes 2..9 in a single telegram with block index
			// 0.
			for(int i = 2; i < dwFlags; i++) arrTelegrammRequest[i] = arrPatch[i - 2];
			ParentWindow.Log_Info("Patch 1.Telegramm: " + Dump(arrTelegrammRequest));
			_deviceManagement.WriteProp(	bObjectIndex,
										bPropertyID,
										nElementIndex,
										wNumElements,
										wStartElement,
										dwFlags,
										ref arrTelegrammRequest[0],
										ref arrTelegrammAbortCode[0],
										WRITE_OPTIONS.WRITE_OPT_FLASH_WRITE | 
										WRITE_OPTIONS.WRITE_OPT_FLASH_VERIFY);

			//LoadCommand "End Loading"
			for(int i = 0; i < dwFlags; i++) arrTelegrammRequest[i] = 0;
			arrTelegrammRequest[0] = 0x04;
			ParentWindow.Log_Info("LoadStop: " + Dump(arrTelegrammRequest));
			_deviceManagement.WriteProp(	bObjectIndex,
										bPropertyID,
										nElementIndex,
										wNumElements,
										wStartElement,
										dwFlags,
										ref arrTelegrammRequest[0],
										ref arrTelegrammAbortCode[0],
										WRITE_OPTIONS.WRITE_OPT_FLASH_WRITE | 
										WRITE_OPTIONS.WRITE_OPT_FLASH_VERIFY);

			//-----------------------------------------
			SetProgressDownload(0);
			ParentWindow.Log_Info("Function " + (new StackFrame()).GetMethod().Name + "(...) Ende");

			return bDownloadOK;
		}//DoDownload


		/// <summary>
		/// Value must lie within the bar's Minimum..Maximum (defaults 0..100, unchanged in
		/// InitializeComponent), or the setter throws. Refresh repaints at once because the UI
		/// thread is busy.
		/// </summary>
		public void SetProgressDownload(int _nValue)
		{
			progressBarDownload.Value = _nValue;
			progressBarDownload.Refresh();
		}//SetProgressDownload

		
		public void IncrementProgressBarDownload(int _nValue)
		{
			// ProgressBar.Increment clamps the value to the bar's range instead of throwing.
			progressBarDownload.Increment(_nValue);
			progressBarDownload.Refresh();
		}//IncrementProgressBarDownload
		
		
		/// <summary>
		/// With DialogResult set on buttonOK, a modal form closes on click without code here.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
		}//buttonOK_Click
		#endregion
	}
}//namespace
