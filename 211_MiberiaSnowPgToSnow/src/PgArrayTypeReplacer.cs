/*
 * Registered for the GP and Pg conversions as a type-replace delegate, this class declares Array
 * as the only type it replaces and builds the replacement type through CreateType.
 */
using System;
using System.Collections.Generic;
using AST = Zenletia.Common.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Atom = Zenletia.Common.AST.Atom;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("GP->Snow", typeof(ITypeReplaceDelegate))]
    [Export("Pg->Snow", typeof(ITypeReplaceDelegate))]
    public class PgArrayTypeReplacer : TypeReplaceDelegate
    {
        public override IEnumerable<SqlType> TypesToReplace
        {
            get { yield return SqlType.Array;}
        }

        protected override SqlDataType CreateType(
			IType type, SqlDataTypeSize size, 
			ToSnowContext ctx)
        {
            // The type, size and context arguments are all ignored, so every source array becomes
            // the same untyped target array type.
            return Sf.ArrayType();
        }
    }
    
}
