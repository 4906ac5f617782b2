namespace ZALNOVIO.SDPlugin1
{
	/// <summary>
	/// Summary description for Union_Int32_float.
	/// </summary>

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
	[System.Runtime.InteropServices.ComVisible(false)]
	public class Union_Int32_float
	{
		//Ganzzahl
		[System.Runtime.InteropServices.FieldOffset(0)]
		public int	n32;
		//Fliesskomma
		[System.Runtime.InteropServices.FieldOffset(0)]
		public float	f32;
		// constructors
		public Union_Int32_float()
		{
			// Both fields share offset 0, so writing f32 overwrites n32. Afterwards n32 reads as
			// the raw bit pattern of 0.0f, which is also 0.
			n32 = 0;
			f32 = 0.0f;
		}
	}//class Union_Int32_float
}
