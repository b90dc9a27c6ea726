using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Loader;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;

namespace Miberia.AnsiSql.Loader
{
	/// <summary>
	/// Shared loader for a package specification and its body. Both halves are registered under the
	/// package name and can end up sharing one symbol.
	/// </summary>
	public abstract class OraBasePackageLoader<TPackage> : TopLevelScopeLoader<TPackage, OraSymbolLoaderContext> where TPackage : OraCreatePackage
	{

        public override int Priority => 1;

		protected override void ExitScope(TPackage node, OraSymbolLoaderContext ctx)
		{
			// Clears the package-level context before closing the scope that was opened for this
			// package.
			ctx.ResetTopLevelInformation();
			ctx.SymbolTableLoader.CloseScope();
		}

		protected override ISymbolKey AddScopeToSymbolTable(TPackage node, OraSymbolLoaderContext ctx, ScopeData data, out bool wasDuplicate)
		{
			ISymbolKey key = base.AddScopeToSymbolTable(node, ctx, data, out wasDuplicate);
			// A second add happens only when the duplicate is the other half of a registered
			// package. A repeated spec or a repeated body keeps the duplicate key.
			if (wasDuplicate
				&& ctx.SymbolResolver.GetSymbol(ctx.CurrentTopLevelKey) is OraPackageSymbol registeredPackage
				&& IsOtherHalf(node, registeredPackage))
			{
				//use a different key to allow both halves of the package to coexist in the symbol table
				key = base.AddScopeToSymbolTable(node, ctx, data, out wasDuplicate);
			}
			return key;
		}

		protected override IEnumerable<ISqlName> GetSymbolName(TPackage node, OraSymbolLoaderContext ctx)
		{
			yield return node.PackageStart.GetPackageName();
		}

		protected override IScopeSymbol CreateScope(TPackage node, OraSymbolLoaderContext ctx, ref ScopeData data)
		{
			OraPackageSymbol result;
			// If the other half was loaded first, its symbol is reused and modified instead of a
			// new one being created.
			if (ctx.SymbolResolver.GetSymbol(ctx.CurrentTopLevelKey) is IOraPackageSymbol registeredPackageSymbol)
			{
				data.ModifyScope = true;
				result = (OraPackageSymbol)registeredPackageSymbol;
			}
			else
			{
				result = new OraPackageSymbol(data.Key, data.Name, data.Schema);
			}

			if (node is not OraCreatePackageBody && ctx.ItemInstance?.Origin is { } origin)
			{
				// the Origin only represents the package specification. A package body extends the package specification so we should get the decalaration type from the specification.
				result.SpecRef = CompoundRef.Create(ctx.SymbolTableLoader.LoaderRepository, origin, (OraCreatePackage)node);
			}
			return result;

		}

		/// <summary>
		/// A set SpecRef marks a registered symbol that came from a specification.
		/// </summary>
		private static bool IsOtherHalf(TPackage node, OraPackageSymbol registeredPackage)
		{
			//we want to create a new package symbol only when the current node was already added to the symbol table
			if (node is OraCreatePackageBody)
			{
				//we already processed the spec and now we are finding a body
				return registeredPackage.SpecRef is not null;
			}
			else
			{	//we already processed a body and we are now finding the spec
				return registeredPackage.SpecRef is null;
			}
		}
	}
}
