using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using SysLinq = System.Linq;
using SysData = System.Data;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using SysIO = System.Runtime.Serialization;
using System.Collections.Immutable;
namespace Miberia.Transact.Sql.Ast
{
   /// <summary>
   /// Syntax-tree node for a CHECK / NOCHECK keyword. Every class in this file follows the same
   /// pattern, so a change to one usually belongs in all of them.
   /// </summary>
   public class TSqlCheckNoCheckKeyword : TSqlKeyword
   {
      /// <summary>
      /// Reading the shared init token forces TSqlLanguageServices to initialize before this type's
      /// other static fields, such as nodeIndex, are assigned. Keep this field declared above them.
      /// </summary>
      static readonly Nil InitToken = TSqlLanguageServices.InitToken;
      /// <summary>
      /// This parameterless constructor exists only for the nested Serializer, which creates an
      /// empty node and lets the base serializer fill in its state.
      /// </summary>
      protected TSqlCheckNoCheckKeyword() : base() {}
      /// <summary>
      /// Used when the node comes from parsed source text, so the exact spelling of the keyword is
      /// kept with its kind.
      /// </summary>
      internal TSqlCheckNoCheckKeyword(string text, TSqlCheckNocheck kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md){}
      /// <summary>
      /// Used when the node is built by TSqlEmit rather than parsed, so it carries no source text.
      /// </summary>
      internal TSqlCheckNoCheckKeyword(TSqlCheckNocheck kind, ref EmitMetadata md) : base((Keyword)kind, ref md){}
      /// <summary>
      /// This conversion lets a bare TSqlCheckNocheck value be passed wherever the node is
      /// expected. It always goes through the shared TSqlEmit instance, so nodes made this way get
      /// emit metadata, not source metadata.
      /// </summary>
      public static implicit operator TSqlCheckNoCheckKeyword(TSqlCheckNocheck kind)
      {
         return TSqlEmit.Instance.CheckNoCheckKeyword(kind);
      }
      /// <summary>
      /// This key identifies the type in saved scripts. It must stay unique across every exported
      /// serializer and must never change, or scripts saved earlier will no longer load as this
      /// type.
      /// </summary>
      private const long uniqueKey = 639276723842734457L;
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType{ get {return TSqlConstants.CheckNoCheckKeyword;}}
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int NodeIndex{get { return nodeIndex;}}
      /// <summary>
      /// The index comes from a shared counter when the type is initialized. It depends on
      /// initialization order, so it should not be stored as a lasting identity; the serializer key
      /// above serves that purpose.
      /// </summary>
      static readonly int nodeIndex = Atom.GetNodeIndex();

      /// <summary>
      /// MEF finds this export and adds the serializer to the registry. Without the attribute,
      /// nodes of this type can be written out but not read back.
      /// </summary>
      [ExportAttribute(typeof(ISerializerDelegate))]
      protected class Serializer : Atom.Serializer<TSqlCheckNoCheckKeyword> 
      {
         /// <summary>
         /// Only an empty shell is created here. The base Atom.Serializer restores the text, kind
         /// and metadata afterwards.
         /// </summary>
         protected override TSqlCheckNoCheckKeyword CreateObject(SerializerContext ctx) { return new TSqlCheckNoCheckKeyword(); }
         /// <summary>
         /// The serializer reports the class's fixed key, so the registry can match stored data
         /// back to this type.
         /// </summary>
         public override long Key {get{return uniqueKey;}}
      }
   }
}
namespace Miberia.Transact.Sql.Ast
{
   /// <summary>
   /// Syntax-tree node for the CHECK_POLICY / CHECK_EXPIRATION option keywords. The pattern is the
   /// same as TSqlCheckNoCheckKeyword above.
   /// </summary>
   public class TSqlCheckPolicyExpirationKeyword : TSqlKeyword
   {
      static readonly Nil InitToken = TSqlLanguageServices.InitToken;
      protected TSqlCheckPolicyExpirationKeyword() : base() {}
      internal TSqlCheckPolicyExpirationKeyword(string text, TSqlCheckPolicyExpirationEnum kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md){}
      internal TSqlCheckPolicyExpirationKeyword(TSqlCheckPolicyExpirationEnum kind, ref EmitMetadata md) : base((Keyword)kind, ref md){}
      public static implicit operator TSqlCheckPolicyExpirationKeyword(TSqlCheckPolicyExpirationEnum kind)
      {
         return TSqlEmit.Instance.CheckPolicyExpirationKeyword(kind);
      }
      /// <summary>
      /// The key is fixed and unique to this type. Changing it breaks reloading of scripts that
      /// were already saved.
      /// </summary>
      private const long uniqueKey = 639276723842734620L;
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType{ get {return TSqlConstants.CheckPolicyExpirationKeyword;}}
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int NodeIndex{get { return nodeIndex;}}
      static readonly int nodeIndex = Atom.GetNodeIndex();

      [ExportAttribute(typeof(ISerializerDelegate))]
      protected class Serializer : Atom.Serializer<TSqlCheckPolicyExpirationKeyword> 
      {
         protected override TSqlCheckPolicyExpirationKeyword CreateObject(SerializerContext ctx) { return new TSqlCheckPolicyExpirationKeyword(); }
         public override long Key {get{return uniqueKey;}}
      }
   }
}
namespace Miberia.Transact.Sql.Ast
{
   /// <summary>
   /// Syntax-tree node for CLUSTERED / NONCLUSTERED.
   /// </summary>
   public class TSqlClusteredNonClusteredKeywords : TSqlKeyword
   {
      static readonly Nil InitToken = TSqlLanguageServices.InitToken;
      protected TSqlClusteredNonClusteredKeywords() : base() {}
      internal TSqlClusteredNonClusteredKeywords(string text, TSqlClusteredNonclustered kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md){}
      internal TSqlClusteredNonClusteredKeywords(TSqlClusteredNonclustered kind, ref EmitMetadata md) : base((Keyword)kind, ref md){}
      public static implicit operator TSqlClusteredNonClusteredKeywords(TSqlClusteredNonclustered kind)
      {
         return TSqlEmit.Instance.ClusteredNonClusteredKeywords(kind);
      }
      /// <summary>
      /// The key is fixed and unique to this type. Changing it breaks reloading of scripts that
      /// were already saved.
      /// </summary>
      private const long uniqueKey = 639276723842734786L;
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType{ get {return TSqlConstants.ClusteredNonClusteredKeywords;}}
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int NodeIndex{get { return nodeIndex;}}
      static readonly int nodeIndex = Atom.GetNodeIndex();

      [ExportAttribute(typeof(ISerializerDelegate))]
      protected class Serializer : Atom.Serializer<TSqlClusteredNonClusteredKeywords> 
      {
         protected override TSqlClusteredNonClusteredKeywords CreateObject(SerializerContext ctx) { return new TSqlClusteredNonClusteredKeywords(); }
         public override long Key {get{return uniqueKey;}}
      }
   }
}
namespace Miberia.Transact.Sql.Ast
{
   /// <summary>
   /// Syntax-tree node for column-option keywords.
   /// </summary>
   public class TSqlColumnOptionKeywords : TSqlKeyword
   {
      static readonly Nil InitToken = TSqlLanguageServices.InitToken;
      protected TSqlColumnOptionKeywords() : base() {}
      internal TSqlColumnOptionKeywords(string text, TSqlColumnOptionKeywordsEnum kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md){}
      internal TSqlColumnOptionKeywords(TSqlColumnOptionKeywordsEnum kind, ref EmitMetadata md) : base((Keyword)kind, ref md){}
      public static implicit operator TSqlColumnOptionKeywords(TSqlColumnOptionKeywordsEnum kind)
      {
         return TSqlEmit.Instance.ColumnOptionKeywords(kind);
      }
      /// <summary>
      /// The key is fixed and unique to this type. Changing it breaks reloading of scripts that
      /// were already saved.
      /// </summary>
      private const long uniqueKey = 639276723842734961L;
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType{ get {return TSqlConstants.ColumnOptionKeywords;}}
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int NodeIndex{get { return nodeIndex;}}
      static readonly int nodeIndex = Atom.GetNodeIndex();

      [ExportAttribute(typeof(ISerializerDelegate))]
      protected class Serializer : Atom.Serializer<TSqlColumnOptionKeywords> 
      {
         protected override TSqlColumnOptionKeywords CreateObject(SerializerContext ctx) { return new TSqlColumnOptionKeywords(); }
         public override long Key {get{return uniqueKey;}}
      }
   }
}
namespace Miberia.Transact.Sql.Ast
{
   /// <summary>
   /// Syntax-tree node for the join and union hint keywords CONCAT, LOOP, HASH, MERGE and REMOTE.
   /// </summary>
   public class TSqlConcatLoopHashMergeRemoteKeyword : TSqlKeyword
   {
      static readonly Nil InitToken = TSqlLanguageServices.InitToken;
      protected TSqlConcatLoopHashMergeRemoteKeyword() : base() {}
      internal TSqlConcatLoopHashMergeRemoteKeyword(string text, TSqlConcatLoopHashMergeRemote kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md){}
      internal TSqlConcatLoopHashMergeRemoteKeyword(TSqlConcatLoopHashMergeRemote kind, ref EmitMetadata md) : base((Keyword)kind, ref md){}
      public static implicit operator TSqlConcatLoopHashMergeRemoteKeyword(TSqlConcatLoopHashMergeRemote kind)
      {
         return TSqlEmit.Instance.ConcatLoopHashMergeRemoteKeyword(kind);
      }
      /// <summary>
      /// The key is fixed and unique to this type. Changing it breaks reloading of scripts that
      /// were already saved.
      /// </summary>
      private const long uniqueKey = 639276723842735121L;
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType{ get {return TSqlConstants.ConcatLoopHashMergeRemoteKeyword;}}
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int NodeIndex{get { return nodeIndex;}}
      static readonly int nodeIndex = Atom.GetNodeIndex();

      [ExportAttribute(typeof(ISerializerDelegate))]
      protected class Serializer : Atom.Serializer<TSqlConcatLoopHashMergeRemoteKeyword> 
      {
         protected override TSqlConcatLoopHashMergeRemoteKeyword CreateObject(SerializerContext ctx) { return new TSqlConcatLoopHashMergeRemoteKeyword(); }
         public override long Key {get{return uniqueKey;}}
      }
   }
}
namespace Miberia.Transact.Sql.Ast
{
   /// <summary>
   /// Syntax-tree node for CROSS or OUTER, as used in APPLY.
   /// </summary>
   public class TSqlCrossOrOuterKeyword : TSqlKeyword
   {
      static readonly Nil InitToken = TSqlLanguageServices.InitToken;
      protected TSqlCrossOrOuterKeyword() : base() {}
      internal TSqlCrossOrOuterKeyword(string text, CrossOrOuter kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md){}
      internal TSqlCrossOrOuterKeyword(CrossOrOuter kind, ref EmitMetadata md) : base((Keyword)kind, ref md){}
      public static implicit operator TSqlCrossOrOuterKeyword(CrossOrOuter kind)
      {
         return TSqlEmit.Instance.CrossOrOuterKeyword(kind);
      }
      /// <summary>
      /// The key is fixed and unique to this type. Changing it breaks reloading of scripts that
      /// were already saved.
      /// </summary>
      private const long uniqueKey = 639276723842735280L;
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType{ get {return TSqlConstants.CrossOrOuterKeyword;}}
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int NodeIndex{get { return nodeIndex;}}
      static readonly int nodeIndex = Atom.GetNodeIndex();

      [ExportAttribute(typeof(ISerializerDelegate))]
      protected class Serializer : Atom.Serializer<TSqlCrossOrOuterKeyword> 
      {
         protected override TSqlCrossOrOuterKeyword CreateObject(SerializerContext ctx) { return new TSqlCrossOrOuterKeyword(); }
         public override long Key {get{return uniqueKey;}}
      }
   }
}
namespace Miberia.Transact.Sql.Ast
{
   /// <summary>
   /// Syntax-tree node for database log keywords. The constructors are in a different order here,
   /// but they match the other classes.
   /// </summary>
   public class TSqlDatabaseLogKeyword : TSqlKeyword
   {
      static readonly Nil InitToken = TSqlLanguageServices.InitToken;
      internal TSqlDatabaseLogKeyword(string text, TSqlDatabaseLog kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md){}
      internal TSqlDatabaseLogKeyword(TSqlDatabaseLog kind, ref EmitMetadata md) : base((Keyword)kind, ref md){}
      protected TSqlDatabaseLogKeyword() : base() {}
      public static implicit operator TSqlDatabaseLogKeyword(TSqlDatabaseLog kind)
      {
         return TSqlEmit.Instance.DatabaseLogKeyword(kind);
      }
      /// <summary>
      /// The key is fixed and unique to this type. Changing it breaks reloading of scripts that
      /// were already saved.
      /// </summary>
      private const long uniqueKey = 639276723842735438L;
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType{ get {return TSqlConstants.DatabaseLogKeyword;}}
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int NodeIndex{get { return nodeIndex;}}
      static readonly int nodeIndex = Atom.GetNodeIndex();

      [ExportAttribute(typeof(ISerializerDelegate))]
      protected class Serializer : Atom.Serializer<TSqlDatabaseLogKeyword> 
      {
         protected override TSqlDatabaseLogKeyword CreateObject(SerializerContext ctx) { return new TSqlDatabaseLogKeyword(); }
         public override long Key {get{return uniqueKey;}}
      }
   }
}
namespace Miberia.Transact.Sql.Ast
{
   /// <summary>
   /// Syntax-tree node for DATA_COMPRESSION option values.
   /// </summary>
   public class TSqlDataCompressionKeyword : TSqlKeyword
   {
      static readonly Nil InitToken = TSqlLanguageServices.InitToken;
      protected TSqlDataCompressionKeyword() : base() {}
      internal TSqlDataCompressionKeyword(string text, TSqlDataCompress kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md){}
      internal TSqlDataCompressionKeyword(TSqlDataCompress kind, ref EmitMetadata md) : base((Keyword)kind, ref md){}
      public static implicit operator TSqlDataCompressionKeyword(TSqlDataCompress kind)
      {
         return TSqlEmit.Instance.DataCompressionKeyword(kind);
      }
      /// <summary>
      /// The key is fixed and unique to this type. Changing it breaks reloading of scripts that
      /// were already saved.
      /// </summary>
      private const long uniqueKey = 639276723842735604L;
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType{ get {return TSqlConstants.DataCompressionKeyword;}}
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int NodeIndex{get { return nodeIndex;}}
      static readonly int nodeIndex = Atom.GetNodeIndex();

      [ExportAttribute(typeof(ISerializerDelegate))]
      protected class Serializer : Atom.Serializer<TSqlDataCompressionKeyword> 
      {
         protected override TSqlDataCompressionKeyword CreateObject(SerializerContext ctx) { return new TSqlDataCompressionKeyword(); }
         public override long Key {get{return uniqueKey;}}
      }
   }
}
namespace Miberia.Transact.Sql.Ast
{
   /// <summary>
   /// Syntax-tree node for date and time type keywords.
   /// </summary>
   public class TSqlDateTimeKeyword : TSqlKeyword
   {
      static readonly Nil InitToken = TSqlLanguageServices.InitToken;
      protected TSqlDateTimeKeyword() : base() {}
      internal TSqlDateTimeKeyword(string text, TSqlDateTime kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md){}
      internal TSqlDateTimeKeyword(TSqlDateTime kind, ref EmitMetadata md) : base((Keyword)kind, ref md){}
      public static implicit operator TSqlDateTimeKeyword(TSqlDateTime kind)
      {
         return TSqlEmit.Instance.DateTimeKeyword(kind);
      }
      /// <summary>
      /// The key is fixed and unique to this type. Changing it breaks reloading of scripts that
      /// were already saved.
      /// </summary>
      private const long uniqueKey = 639276723842735767L;
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType{ get {return TSqlConstants.DateTimeKeyword;}}
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int NodeIndex{get { return nodeIndex;}}
      static readonly int nodeIndex = Atom.GetNodeIndex();

      [ExportAttribute(typeof(ISerializerDelegate))]
      protected class Serializer : Atom.Serializer<TSqlDateTimeKeyword> 
      {
         protected override TSqlDateTimeKeyword CreateObject(SerializerContext ctx) { return new TSqlDateTimeKeyword(); }
         public override long Key {get{return uniqueKey;}}
      }
   }
}
namespace Miberia.Transact.Sql.Ast
{
   /// <summary>
   /// Syntax-tree node for the date-part keywords DAY, WEEK, MONTH and YEAR.
   /// </summary>
   public class TSqlDayWeekMonthYearKeyword : TSqlKeyword
   {
      static readonly Nil InitToken = TSqlLanguageServices.InitToken;
      protected TSqlDayWeekMonthYearKeyword() : base() {}
      internal TSqlDayWeekMonthYearKeyword(string text, TSqlDayWeekMonthYear kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md){}
      internal TSqlDayWeekMonthYearKeyword(TSqlDayWeekMonthYear kind, ref EmitMetadata md) : base((Keyword)kind, ref md){}
      public static implicit operator TSqlDayWeekMonthYearKeyword(TSqlDayWeekMonthYear kind)
      {
         return TSqlEmit.Instance.DayWeekMonthYearKeyword(kind);
      }
      /// <summary>
      /// The key is fixed and unique to this type. Changing it breaks reloading of scripts that
      /// were already saved.
      /// </summary>
      private const long uniqueKey = 639276723842735927L;
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType{ get {return TSqlConstants.DayWeekMonthYearKeyword;}}
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int NodeIndex{get { return nodeIndex;}}
      static readonly int nodeIndex = Atom.GetNodeIndex();

      [ExportAttribute(typeof(ISerializerDelegate))]
      protected class Serializer : Atom.Serializer<TSqlDayWeekMonthYearKeyword> 
      {
         protected override TSqlDayWeekMonthYearKeyword CreateObject(SerializerContext ctx) { return new TSqlDayWeekMonthYearKeyword(); }
         public override long Key {get{return uniqueKey;}}
      }
   }
}
namespace Miberia.Transact.Sql.Ast
{
   /// <summary>
   /// Syntax-tree node for database user-access keywords.
   /// </summary>
   public class TSqlDbUserAccessKeyword : TSqlKeyword
   {
      static readonly Nil InitToken = TSqlLanguageServices.InitToken;
      internal TSqlDbUserAccessKeyword(string text, TSqlDbUserAccess kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md){}
      internal TSqlDbUserAccessKeyword(TSqlDbUserAccess kind, ref EmitMetadata md) : base((Keyword)kind, ref md){}
      protected TSqlDbUserAccessKeyword() : base() {}
      public static implicit operator TSqlDbUserAccessKeyword(TSqlDbUserAccess kind)
      {
         return TSqlEmit.Instance.DbUserAccessKeyword(kind);
      }
      /// <summary>
      /// The key is fixed and unique to this type. Changing it breaks reloading of scripts that
      /// were already saved.
      /// </summary>
      private const long uniqueKey = 639276723842736080L;
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType{ get {return TSqlConstants.DbUserAccessKeyword;}}
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int NodeIndex{get { return nodeIndex;}}
      static readonly int nodeIndex = Atom.GetNodeIndex();

      [ExportAttribute(typeof(ISerializerDelegate))]
      protected class Serializer : Atom.Serializer<TSqlDbUserAccessKeyword> 
      {
         protected override TSqlDbUserAccessKeyword CreateObject(SerializerContext ctx) { return new TSqlDbUserAccessKeyword(); }
         public override long Key {get{return uniqueKey;}}
      }
   }
}
namespace Miberia.Transact.Sql.Ast
{
   /// <summary>
   /// Syntax-tree node for the DEFAULT_LANGUAGE option keyword.
   /// </summary>
   public class TSqlDefaultLanguageKeyword : TSqlKeyword
   {
      static readonly Nil InitToken = TSqlLanguageServices.InitToken;
      protected TSqlDefaultLanguageKeyword() : base() {}
      internal TSqlDefaultLanguageKeyword(string text, TSqlDefaultLanguageEnum kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md){}
      internal TSqlDefaultLanguageKeyword(TSqlDefaultLanguageEnum kind, ref EmitMetadata md) : base((Keyword)kind, ref md){}
      public static implicit operator TSqlDefaultLanguageKeyword(TSqlDefaultLanguageEnum kind)
      {
         return TSqlEmit.Instance.DefaultLanguageKeyword(kind);
      }
      /// <summary>
      /// The key is fixed and unique to this type. Changing it breaks reloading of scripts that
      /// were already saved.
      /// </summary>
      private const long uniqueKey = 639276723842736234L;
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int AstType{ get {return TSqlConstants.DefaultLanguageKeyword;}}
      [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
      protected override int NodeIndex{get { return nodeIndex;}}
      static readonly int nodeIndex = Atom.GetNodeIndex();

      [ExportAttribute(typeof(ISerializerDelegate))]
      protected class Serializer : Atom.Serializer<TSqlDefaultLanguageKeyword> 
      {
         protected override TSqlDefaultLanguageKeyword CreateObject(SerializerContext ctx) { return new TSqlDefaultLanguageKeyword(); }
         public override long Key {get{return uniqueKey;}}
      }
   }
}
