/*
 * Builds TdDeferredByName nodes from two nullable flags, By and Name, where true means the keyword
 * is present, false means it is absent and null means unset. With an origin node, BuildImpl hands
 * the flags to the origin's Copy, so unset flags keep the origin's keywords. Without an origin it
 * asks TdEmit for a fresh node.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

    
    namespace Miberia.T12Data.Sql.Ast
    {
        public partial class TdDeferredByName: SqlCompound {
[ExcludeFromCodeCoverage]
public class Builder: CompoundBuilder<TdDeferredByName>
{
        private System.Nullable<bool> by = null;
        private System.Nullable<bool> name = null;
        /// <summary>
        /// Each flag is set to true only when the origin already has that keyword; otherwise it
        /// stays null, which Copy reads as keeping the origin's value.
        /// </summary>
        public Builder(TdDeferredByName origin = null): base(origin)
        {
            
                if (origin is not null && origin.By.HasValue)
                {
                    this.by = new System.Nullable<bool>(origin.By.HasValue);
                }
            
                if (origin is not null && origin.Name.HasValue)
                {
                    this.name = new System.Nullable<bool>(origin.Name.HasValue);
                }
            }
        public override int TypeId {get{ return TdConstants.DeferredByName;}}
        /// <summary>
        /// The setters mark the builder modified through the base class. Setting a flag back to
        /// null keeps the origin's keyword rather than removing it.
        /// </summary>
        public System.Nullable<bool> By { get { return this.by; } set { this.by = value; base.SetModified(); } }
        public System.Nullable<bool> Name { get { return this.name; } set { this.name = value; base.SetModified(); } }
        protected override TdDeferredByName BuildImpl() {
            if (this.Origin is not null) {
                return this.Origin.Copy(by: this.by, name: this.name, trackerTokenSource: CopyTrackerToken);
            }
            // Null-argument failures from TdEmit are rethrown as the exception that
            // GetMissingMemberException builds from them.
            try{
            return TdEmit.Instance.DeferredByName(
                 this.by, this.name, this.Comments);
            } catch (ArgumentNullException e) {
                throw GetMissingMemberException(e);
            }
        }
    }}
    }
