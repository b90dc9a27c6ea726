/*
 * Lazily created singleton key factory that plugs the dialect's type solver and type analyzer into
 * the T-SQL key logic and reports no identifier case folding. A nested serializer delegate,
 * exported to MEF, rebuilds it as that same singleton.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Transact.SymbolTable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.SymbolTable;

public class SySymbolKeyFactory : TSqlSymbolKeyFactory
{
    private static SySymbolKeyFactory instance;

    public override AnsiTypeSolver TypeSolver { get; set; } = SyTypeSolver.Instance;
    public override SqlTypeAnalyzer TypeAnalyzer { get; set; } = SyTypeAnalyzer.Instance;

    private SySymbolKeyFactory() { }

    public static SySymbolKeyFactory Instance => instance ??= new SySymbolKeyFactory();

    /// <summary>
    /// Overrides the base to report that identifier case is not folded for this dialect.
    /// </summary>
    public override bool FoldsIdentifierCase => false;

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class SySymbolKeyFactorySerializer : SerializerDelegate<SySymbolKeyFactory>
    {
        public override long Key => 638227614149292531L;

        /// <summary>
        /// Deserializing returns the shared Instance, so Serialize and Deserialize move no state
        /// and the singleton's identity holds after a round trip.
        /// </summary>
        protected override SySymbolKeyFactory CreateObject(SerializerContext ctx)
        {
            return SySymbolKeyFactory.Instance;
        }

        protected override void Deserialize(SySymbolKeyFactory node, SerializerContext ctx)
        {
        }

        protected override void Serialize(SySymbolKeyFactory node, SerializerContext ctx)
        {
        }
    }
}
