/*
 * Exposes today's local date, with its time part at midnight.
 */
using System;

namespace PROJETO
{
	public static class EnvironmentVariable
	{
		public static DateTime ActualDate
		{
			get
			{
				return DateTime.Today;
			}
		}
	}
}
