using System;

namespace RaltaLia.Settings
{
	/// <summary>
	/// Decorates a <see cref="Setting"/> property value with a validation type,
	/// a value range and a display format.
	/// </summary>
	[System.AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	class ValidationAttribute : System.Attribute
	{
		/// <summary>
		/// The minimum vallue.
		/// </summary>
		private object bottom;
		/// <summary>
		/// The maximum value.
		/// </summary>
		private object up;
		/// <summary>
		/// Class used for validation
		/// </summary>
		private Type type;
		/// <summary>
		/// The format to display the value with
		/// </summary>
		private string format = "";
		/// <summary>
		/// Specifies if the value loops to the other end of the range
		/// </summary>
		private bool loopStep = true;
		/// <summary>
		/// The format affects internal.
		/// </summary>
		private bool formatAffectInternal = true;
		/// <summary>
		/// Constructor with minimum, maximum
		/// </summary>
		/// <param name="type">The type of the validation.</param>
		/// <param name="bottom">The minimum value.</param>
		/// <param name="up">The maximum value.</param>
		public ValidationAttribute(Type type, object bottom, object up)
		{
			// The format stays empty and looping stays on unless a longer overload is used.
			this.type = type;
			this.bottom = bottom;
			this.up = up;
		}
		/// <summary>
		/// Constructor with minimum, maximum
		/// </summary>
		/// <param name="loop">set looping to on / off</param>
		/// <param name="type">Type of validation</param>
		/// <param name="bottom">Minimum value</param>
		/// <param name="up">Maximum value</param>
		public ValidationAttribute(Type type, object bottom, object up, bool loop)
		{
			this.type = type;
			this.bottom = bottom;
			this.up = up;
			// Passing false clamps values at the range ends instead of wrapping them.
			this.loopStep = loop;
		}
		/// <summary>
		/// Constructor with minimum, maximum and format
		/// </summary>
		/// <param name="type">The type of the validation.</param>
		/// <param name="bottom">The minimum value.</param>
		/// <param name="up">The maximum value.</param>
		/// <param name="format">The format.</param>
		public ValidationAttribute(Type type, object bottom, object up, string format)
		{
			this.type = type;
			this.bottom = bottom;
			this.up = up;
			this.format = format;
		}
		/// <summary>
		/// Constructor with minimum, maximum and format
		/// </summary>
		/// <param name="type">The type of the validation.</param>
		/// <param name="bottom">The minimum value.</param>
		/// <param name="up">The maximum value.</param>
		/// <param name="format">The format.</param>
		/// <param name="loop">set looping to on / off</param>
		public ValidationAttribute(Type type, object bottom, object up, string format, bool loop)
		{
			this.type = type;
			this.bottom = bottom;
			this.up = up;
			this.format = format;
			this.loopStep = loop;
		}
		/// <summary>
		/// Constructor with minimum, maximum and format
		/// </summary>
		/// <param name="type">The type of the validation.</param>
		/// <param name="bottom">The minimum value.</param>
		/// <param name="up">The maximum value.</param>
		/// <param name="format">The format.</param>
		/// <param name="loop">set looping to on / off</param>
		/// <param name="formatAffectInternal">true if the format affects the internal value</param>
		public ValidationAttribute(Type type, object bottom, object up, string format, bool loop, bool formatAffectInternal)
		{
			// SettingModifier rebuilds the attribute with this overload, so all six values survive
			// a round trip through GetAttributes.
			this.type = type;
			this.bottom = bottom;
			this.up = up;
			this.format = format;
			this.loopStep = loop;
			this.formatAffectInternal = formatAffectInternal;
		}
		/// <summary>
		/// Gets or sets the bottom.
		/// </summary>
		/// <value>The bottom.</value>
		public object Bottom
		{
			get
			{
				return bottom;
			}
			set
			{
				this.bottom = value;
			}
		}
		/// <summary>
		/// Gets or sets the up.
		/// </summary>
		/// <value>The up.</value>
		public object Up
		{
			get
			{
				return up;
			}
			set
			{
				this.up = value;
			}
		}
		/// <summary>
		/// Gets or sets the type of the validation.
		/// </summary>
		/// <value>The type.</value>
		public Type Type
		{
			get
			{
				return type;
			}
			set
			{
				this.type = value;
			}
		}
		/// <summary>
		/// Gets or sets the format.
		/// </summary>
		/// <value>The format.</value>
		public string Format
		{
			get
			{
				return format;
			}
			set
			{
				this.format = value;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether the value loops to the other
		/// end of the range when it goes past <see cref="Up"/> or <see cref="Bottom"/>.
		/// </summary>
		/// <value><c>true</c> if [loop step]; otherwise, <c>false</c>.</value>
		public bool LoopStep
		{
			get
			{
				return loopStep;
			}
			set
			{
				this.loopStep = value;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether [format affect internal].
		/// </summary>
		/// <value><c>true</c> if [format affect internal]; otherwise, <c>false</c>.</value>
		public bool FormatAffectInternal
		{
			get
			{
				return formatAffectInternal;
			}
			set
			{
				this.formatAffectInternal = value;
			}
		}
	}
}
