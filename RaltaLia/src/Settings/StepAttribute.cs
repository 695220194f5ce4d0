/*
 * Attribute storing a coarse step and a fine step as untyped objects, both settable after
 * construction; nothing here checks their type or that fine is smaller than coarse.
 */
using System;

namespace RaltaLia.Settings
{
	internal class StepAttribute : Attribute
	{
		private object coarseStep = null;
		private object fineStep = null;

		public StepAttribute(object coarseStep, object fineStep)
		{
			this.coarseStep = coarseStep;
			this.fineStep = fineStep;
		}

		public object CoarseStep
		{
			get
			{
				return coarseStep;
			}

			set
			{
				this.coarseStep = value;
			}
		}

		public object FineStep
		{
			get
			{
				return fineStep;
			}

			set
			{
				this.fineStep = value;
			}
		}


	}
}
