/*
 * Defines the star operator node, a PyOperator fixed to Operator.Star that has no children of its
 * own. A nested serializer recreates it through the private constructor, and AstType and NodeIndex
 * identify its kind to the shared AST code.
 */
#pragma warning disable

using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using os = System;
using ot = System.Text;
using oct = System.Collections.Generic;
using oio = System.IO;
using oc = System.Collections;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert;

namespace Snowflake.SnowConvert.Python.AST
{
  public class PyStar: PyOperator
  {
    /// <summary>
    /// Auxiliary type to provide serialization of <see cref="PyStar"/> node.
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    private class Serializer: PyOperator.Serializer
    {
      protected override PyOperator CreateObject(SerializerContext ctx)
      {
        // Deserialization builds the node through the private parameterless constructor.
        return new PyStar();
      }
      
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }
    }
    private const long uniqueKey = 638309936253425800L;
    
    /// <summary>
    /// Standard AST node private constructor.
    /// </summary>
    private PyStar()
    {
    }

    /// <summary/>
    internal PyStar(ref EmitMetadata md)
        : base(Operator.Star, ref md)
    {
    }

    /// <summary/>
    internal PyStar(ref AtomMetadata md)
        : base(Operator.Star, ref md)
    {
    }
    /// <summary>
    /// Computed once when the type is initialized, so every PyStar instance reports the same index
    /// through NodeIndex.
    /// </summary>
    private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get
      {
        return PyConstants.Star;
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int NodeIndex
    {
      get
      {
        return nodeIndex;
      }
    }
  }
}
