/*
 * Builds the three JVM flag nodes: a boolean flag, a custom flag, and a list expression holding
 * flags of either kind. Only the boolean flag creates tokens. The custom flag and the list take no
 * comments and are built from the caller's parts.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvJvmBooleanFlag JvmBooleanFlag(SqlSign minus, SqlSign plusMinus, SqlName flagName, Comments comments = default)
        {
            // The order is minus, the dialect DoubleX keyword, an ANSI Colon punctuator, the
            // plus-or-minus sign and the flag name. Only DoubleX and the colon are created here,
            // both with the same comments.
            return CreateJvmBooleanFlag
            (
                minus: minus,
                doubleX: Instance.Keyword(Ast.Keyword.DoubleX, comments),
                colon: SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Colon, comments),
                plusMinus: plusMinus,
                flagName: flagName
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvJvmBooleanFlag CreateJvmBooleanFlag(SqlSign minus, HvKeyword doubleX, SqlPunctuator colon, SqlSign plusMinus, SqlName flagName)
        {
            return new HvJvmBooleanFlag(minus, doubleX, colon, plusMinus, flagName);
        }

        [ExcludeFromCodeCoverage]
        public HvJvmCustomFlag JvmCustomFlag(SqlSign minus, SqlName name)
        {
            return CreateJvmCustomFlag(minus, name);
        }
        
        [ExcludeFromCodeCoverage]
        internal HvJvmCustomFlag CreateJvmCustomFlag(SqlSign minus, SqlName name)
        {
            return new HvJvmCustomFlag(minus, name);
        }
        
        [ExcludeFromCodeCoverage]
        public HvJvmFlagListExpr JvmFlagListExpr(Sequence<IHvJvmFlag>? flags = null)
        {
            return CreateJvmFlagListExpr(flags is null ? Sequence<IHvJvmFlag>.Empty : flags);
        }
        
        [ExcludeFromCodeCoverage]
        internal HvJvmFlagListExpr CreateJvmFlagListExpr(Sequence<IHvJvmFlag> flags)
        {
            // An empty list, including one made from a null argument, is built through the
            // constructor that takes a default LocationInfo; any other list takes the plain
            // constructor.
            if(flags.IsEmpty) 
            {
                LocationInfo location = default;
                return new HvJvmFlagListExpr(flags, ref location);
            }
            return new HvJvmFlagListExpr(flags);
        }
    }
}
