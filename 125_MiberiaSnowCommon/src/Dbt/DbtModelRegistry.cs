/*
 * Records dbt model files by their full path and collects unsupported EWI entries, exported
 * through MEF as IDbtModelRegistry. Paths go through Path.GetFullPath and compare
 * case-insensitively, so a relative and an absolute spelling of the same file count as one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Dbt
{
	[Export(typeof(IDbtModelRegistry))]
	public class DbtModelRegistry : IDbtModelRegistry
	{
		private readonly HashSet<string> registeredPaths
			= new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		private readonly System.Collections.Concurrent.ConcurrentBag<DbtUnsupportedEwi> unsupportedEwis
			= new System.Collections.Concurrent.ConcurrentBag<DbtUnsupportedEwi>();

		public IReadOnlyCollection<string> RegisteredPaths => registeredPaths;

		public IReadOnlyCollection<DbtUnsupportedEwi> UnsupportedEwis => unsupportedEwis;

		public void AddUnsupportedEwi(DbtUnsupportedEwi ewi) => unsupportedEwis.Add(ewi);

		public void Register(string absolutePath)
		{
			registeredPaths.Add(System.IO.Path.GetFullPath(absolutePath));
		}

		public bool IsRegistered(string absolutePath)
		{
			// Null or empty input is reported unregistered before GetFullPath, which throws on
			// such values.
			if (string.IsNullOrEmpty(absolutePath)) return false;
			return registeredPaths.Contains(System.IO.Path.GetFullPath(absolutePath));
		}
	}
}
