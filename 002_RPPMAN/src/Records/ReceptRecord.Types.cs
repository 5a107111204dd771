/*
 * Lists an assembly's types; if some cannot load, keeps those that did, as
 * ReflectionTypeLoadException reports failed entries as null.
 */
using System;
using System.Linq;
using System.Reflection;

namespace RPPMAN.Records
{
	partial class ReceptRecord
	{
		/// <summary>
		/// アセンブリの型のうち読み込めるもの。WPFのない環境ではWPFの型が読み込めず GetTypes が例外になるため、読み込めた型だけを使う
		/// </summary>
		private static Type[] GetLoadableTypes(Assembly assembly)
		{
			try {
				return assembly.GetTypes();
			} catch (ReflectionTypeLoadException ex) {
				return ex.Types.Where(type => type != null).ToArray();
			}
		}
	}
}
