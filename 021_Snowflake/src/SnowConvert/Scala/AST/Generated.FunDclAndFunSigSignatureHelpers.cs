/*
 * Adds lookup helpers to the Scala function declaration and signature nodes, which other code can
 * use to read a function's name, declared type and parameters without walking the child nodes.
 * SclFunDcl hands most queries on to its SclFunSig. SclFunSig reads its identifier and optional
 * clauses, and returns empty results when the parameter clauses are absent.
 */
using System.Linq;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.AST
{
    partial class SclFunDcl : SclCompound, ISclFunDefDcl, ISclCompound
    {
        public string[] GetNames()
        {
            return new string[] { FunSig.GetName() };
        }

        public string GetTypeName()
        {
            return ColonType.Value?.GetTypeName();
        }

        public override string GetName()
        {
            return FunSig.GetName();
        }

        public string[] GetParamTypes()
        {
            return FunSig.GetParamTypes();
        }

        public string GetFunctionSignature()
        {
            string functionName = GetName();
            string[] paramTypes = GetParamTypes();
            // A null parameter-type array joins as an empty list. For example, name "f" with types
            // ["Int","String"] gives "f(Int,String)", and with no types it gives "f()".
            string types = paramTypes == null ? string.Empty : string.Join(",", paramTypes);

            return $"{functionName}({types})";
        }

        public int GetParamListCount()
        {
            return FunSig.GetParamListCount();
        }
    }

    partial class SclFunSig : SclCompound
    {
        public override string GetName()
        {
            // When there is no type-parameter clause, the null-conditional yields null, and
            // concatenating null adds nothing, so the result is just Id.Text.
            return Id.Text + FunTypeParamClause.Value?.GetName();
        }

        public string[] GetParamTypes()
        {
            // With no parameter clauses this returns an empty array rather than null. Callers such
            // as GetFunctionSignature therefore get "()".
            if (!ParamClauses.HasValue)
            {
                return new string[0];
            }

            return ParamClauses.Value.GetParamTypes();
        }

        public int GetParamListCount()
        {
            // A signature with no parameter clauses counts as zero parameter lists.
            if (!ParamClauses.HasValue)
            {
                return 0;
            }

            return ParamClauses.Value.GetParamListCount();
        }
    }
}
