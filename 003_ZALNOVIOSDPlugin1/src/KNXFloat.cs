using System;

namespace ZALNOVIO.SDPlugin1
{
	/// <summary>
	/// Class 'KNXFloat'.
	/// represents a 32 bit floating point value according to the fp32 format
	/// </summary>
	public class KNXFloat
	{
		private float	f32Value;		//the stored floating point value

		//contructors

		public KNXFloat()
		{
			this.f32Value = 0.0f;
		}

		//accept an float value as parameter
		public KNXFloat(float _f32Value)
		{
			SetValue(_f32Value);
		}

		//accept an normal 16 bit value as parameter and convert it into a floating point value
		public KNXFloat(ushort _u16EIS5Value)
		{
			SetValue(_u16EIS5Value);
		}


		public ushort GetEIS5()
		{
			return (MakeEIS5(f32Value));
		}

		public float GetFloat()
		{
			return f32Value;
		}
		
		public void SetValue(float _f32Value)
		{
			f32Value = _f32Value;
		}

		public void SetValue(ushort _u16EIS5Value)
		{
			f32Value = EIS5_Decode(_u16EIS5Value);
		}

		//Goal: Makes it possible to convert an EIS5 value into a floating point value.
		private float	EIS5_Decode(ushort u16_Eis5Wert)
		{
			return (EIS5_Decode(u16_Eis5Wert, false));
		}

		/// <summary>
		/// Bit layout: bit 15 is the sign, bits 11 to 14 the exponent, bits 0 to 10 the mantissa in
		/// hundredths. For example, 0x0C1A has exponent 1 and mantissa 26, which gives 0.26 * 2 =
		/// 0.52.
		/// </summary>
		private float	EIS5_Decode(ushort u16_Eis5Wert, bool _bLimit)
		{
			double dWert;

			if ((u16_Eis5Wert & 0x8000) == 0)
			{
				dWert = (ushort)(u16_Eis5Wert & 0x7FF);
			}
			else
			{
				// With the sign bit set, the 11 mantissa bits are a two's complement value counted
				// up from -2048.
				dWert = -2048 + (ushort)(u16_Eis5Wert & 0x7FF);
			}

			dWert = ((float)(dWert * 0.01)) * Math.Pow(2, (ushort)((u16_Eis5Wert >> 11) & 0x0F));

			if (_bLimit)
			{
				if (dWert < -99.9 || dWert > 99.9)
				{
					dWert = 99.9;
				}
			}

			return ((float)dWert);
		}

		//Goal: Makes it possible to generate an EIS5 value with an IEEE-conver,
		private ushort MakeEIS5(float _ftIEEE)
		{
			long lAnswer = 0;
			bool fMinus = false;
			ushort x = 0;//the mantissa multiplier
			ushort y = 0;//the answer

			//get the negative flag
			fMinus = (_ftIEEE < 0);

			//calculate the mantissa so that it fits into the appropriate range (normally 2047)
			if (fMinus)
			{
				// Subtracting or adding 0.5 before truncating to whole hundredths rounds to the
				// nearest hundredth, half away from zero, so a value like 0.296 reaches 30.
				lAnswer = (long)(100.0 * _ftIEEE - 0.5);
				x = 0;
				// Each halving raises the exponent by one until the mantissa fits 11 signed bits.
				// For example, 30.0 gives 3000, then 1500 with x = 1.
				while (lAnswer < -2048)
				{
					lAnswer /= 2;
					x++;
				}
			}
			else
			{
				lAnswer = (long)(100.0 * _ftIEEE + 0.5);
				x = 0;
				while (lAnswer > 2047)
				{
					lAnswer /= 2;
					x++;
				}
			}

			y = (ushort)lAnswer;
			// Only the low 11 bits are kept; for negatives these are the two's complement bits
			// that the decoder offsets from -2048.
			y &= 0x7FF;
			if (fMinus)
				y |= 0x8000;	//if negative add the minus flag

			y |= (ushort)(x << 11);

			return (y);
		}

	}//class KNXFloat
}
