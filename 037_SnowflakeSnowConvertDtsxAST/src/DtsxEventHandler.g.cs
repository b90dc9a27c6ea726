using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Schema;
namespace Snowflake.SnowConvert.Dtsx.AST
{
    using Context = Zenletia.Common.Serialization.SerializerContext;
    public partial class DtsxEventHandler
        : Snowflake.SnowConvert.Dtsx.AST.DtsxCompound
    {
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral dTSID, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral creationName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral eventName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral refId, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPropertyExpression> propertyExpressions, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxVariable> variables, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPrecedenceConstraint> precedenceConstraints)
        {
            string missingMember = (object)dTSID == null ? "DTSID"
                : (object)creationName == null ? "CreationName"
                : (object)eventName == null ? "EventName"
                : (object)refId == null ? "RefId"
                : (object)propertyExpressions == null ? "PropertyExpressions"
                : (object)variables == null ? "Variables"
                : (object)precedenceConstraints == null ? "PrecedenceConstraints"
                : null;
            if (missingMember != null)
            {
                throw new global::System.ArgumentNullException(missingMember, "DtsxEventHandler must not contain null members.");
            }
            return true;
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxEventHandler(global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> description, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral dTSID, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral creationName, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> objectName, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> forceExecValue, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> execValue, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> forceExecutionResult, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> disabled, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> failPackageOnFailure, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> failParentOnFailure, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> maxErrorCount, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> iSOLevel, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> localeID, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> transactionOption, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> delayValidation, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> execValueType, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> eventID, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral eventName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral refId, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPropertyExpression> propertyExpressions, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxVariable> variables, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions> loggingOptions, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables> executables, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPrecedenceConstraint> precedenceConstraints) : this(description, dTSID, creationName, objectName, forceExecValue, execValue, forceExecutionResult, disabled, failPackageOnFailure, failParentOnFailure, maxErrorCount, iSOLevel, localeID, transactionOption, delayValidation, execValueType, eventID, eventName, refId, propertyExpressions, variables, loggingOptions, executables, precedenceConstraints, 0) { }
        internal DtsxEventHandler(global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> description, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral dTSID, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral creationName, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> objectName, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> forceExecValue, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> execValue, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> forceExecutionResult, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> disabled, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> failPackageOnFailure, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> failParentOnFailure, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> maxErrorCount, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> iSOLevel, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> localeID, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> transactionOption, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> delayValidation, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> execValueType, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> eventID, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral eventName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral refId, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPropertyExpression> propertyExpressions, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxVariable> variables, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions> loggingOptions, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables> executables, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPrecedenceConstraint> precedenceConstraints, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, description, dTSID, creationName, objectName, forceExecValue, execValue, forceExecutionResult, disabled, failPackageOnFailure, failParentOnFailure, maxErrorCount, iSOLevel, localeID, transactionOption, delayValidation, execValueType, eventID, eventName, refId, propertyExpressions, variables, loggingOptions, executables, precedenceConstraints) { }

        protected DtsxEventHandler(global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> description, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral dTSID, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral creationName, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> objectName, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> forceExecValue, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> execValue, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> forceExecutionResult, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> disabled, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> failPackageOnFailure, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> failParentOnFailure, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> maxErrorCount, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> iSOLevel, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> localeID, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> transactionOption, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> delayValidation, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> execValueType, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> eventID, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral eventName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral refId, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPropertyExpression> propertyExpressions, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxVariable> variables, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions> loggingOptions, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables> executables, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPrecedenceConstraint> precedenceConstraints, int __filler)
            : base(0)
        {
            this.Description = description;
            this.DTSID = dTSID;
            this.CreationName = creationName;
            this.ObjectName = objectName;
            this.ForceExecValue = forceExecValue;
            this.ExecValue = execValue;
            this.ForceExecutionResult = forceExecutionResult;
            this.Disabled = disabled;
            this.FailPackageOnFailure = failPackageOnFailure;
            this.FailParentOnFailure = failParentOnFailure;
            this.MaxErrorCount = maxErrorCount;
            this.ISOLevel = iSOLevel;
            this.LocaleID = localeID;
            this.TransactionOption = transactionOption;
            this.DelayValidation = delayValidation;
            this.ExecValueType = execValueType;
            this.EventID = eventID;
            this.EventName = eventName;
            this.RefId = refId;
            this.PropertyExpressions = propertyExpressions;
            this.Variables = variables;
            this.LoggingOptions = loggingOptions;
            this.Executables = executables;
            this.PrecedenceConstraints = precedenceConstraints;
        }
        protected DtsxEventHandler(ref global::Zenletia.Common.AST.LocationInfo locationInfo, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> description, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral dTSID, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral creationName, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> objectName, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> forceExecValue, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> execValue, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> forceExecutionResult, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> disabled, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> failPackageOnFailure, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> failParentOnFailure, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> maxErrorCount, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> iSOLevel, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> localeID, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> transactionOption, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> delayValidation, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> execValueType, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> eventID, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral eventName, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral refId, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPropertyExpression> propertyExpressions, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxVariable> variables, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions> loggingOptions, global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables> executables, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPrecedenceConstraint> precedenceConstraints)
            : base(ref locationInfo, isError: false)
        {
            this.Description = description;
            this.DTSID = dTSID;
            this.CreationName = creationName;
            this.ObjectName = objectName;
            this.ForceExecValue = forceExecValue;
            this.ExecValue = execValue;
            this.ForceExecutionResult = forceExecutionResult;
            this.Disabled = disabled;
            this.FailPackageOnFailure = failPackageOnFailure;
            this.FailParentOnFailure = failParentOnFailure;
            this.MaxErrorCount = maxErrorCount;
            this.ISOLevel = iSOLevel;
            this.LocaleID = localeID;
            this.TransactionOption = transactionOption;
            this.DelayValidation = delayValidation;
            this.ExecValueType = execValueType;
            this.EventID = eventID;
            this.EventName = eventName;
            this.RefId = refId;
            this.PropertyExpressions = propertyExpressions;
            this.Variables = variables;
            this.LoggingOptions = loggingOptions;
            this.Executables = executables;
            this.PrecedenceConstraints = precedenceConstraints;
        }
        protected DtsxEventHandler(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        protected internal DtsxEventHandler(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }
        protected internal DtsxEventHandler(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }
        protected DtsxEventHandler(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
        protected override int AstType
        {
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                return global::Snowflake.SnowConvert.Dtsx.AST.DtsxConstants.EventHandler;
            }
        }
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return this.Description.Fill(ref slot);
                case 1: return slot.Fill(this.DTSID);
                case 2: return slot.Fill(this.CreationName);
                case 3: return this.ObjectName.Fill(ref slot);
                case 4: return this.ForceExecValue.Fill(ref slot);
                case 5: return this.ExecValue.Fill(ref slot);
                case 6: return this.ForceExecutionResult.Fill(ref slot);
                case 7: return this.Disabled.Fill(ref slot);
                case 8: return this.FailPackageOnFailure.Fill(ref slot);
                case 9: return this.FailParentOnFailure.Fill(ref slot);
                case 10: return this.MaxErrorCount.Fill(ref slot);
                case 11: return this.ISOLevel.Fill(ref slot);
                case 12: return this.LocaleID.Fill(ref slot);
                case 13: return this.TransactionOption.Fill(ref slot);
                case 14: return this.DelayValidation.Fill(ref slot);
                case 15: return this.ExecValueType.Fill(ref slot);
                case 16: return this.EventID.Fill(ref slot);
                case 17: return slot.Fill(this.EventName);
                case 18: return slot.Fill(this.RefId);
                case 19: return this.PropertyExpressions.Fill(ref slot);
                case 20: return this.Variables.Fill(ref slot);
                case 21: return this.LoggingOptions.Fill(ref slot);
                case 22: return this.Executables.Fill(ref slot);
                case 23: return this.PrecedenceConstraints.Fill(ref slot);
                default: throw new global::System.ArgumentException("Index out of bounds");
            }
        }
        protected override int SlotCount { 
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                return 24;
            }
        }
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> Description;
        public readonly Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral DTSID;
        public readonly Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral CreationName;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> ObjectName;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> ForceExecValue;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> ExecValue;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> ForceExecutionResult;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> Disabled;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> FailPackageOnFailure;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> FailParentOnFailure;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> MaxErrorCount;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> ISOLevel;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> LocaleID;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> TransactionOption;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> DelayValidation;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> ExecValueType;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> EventID;
        public readonly Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral EventName;
        public readonly Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral RefId;
        public readonly global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPropertyExpression> PropertyExpressions;
        public readonly global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxVariable> Variables;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions> LoggingOptions;
        public readonly global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables> Executables;
        public readonly global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPrecedenceConstraint> PrecedenceConstraints;
        private static NodeFactory factory;

        public static global::Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler, Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder> Factory
        {
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        private sealed class NodeFactory : global::Zenletia.Common.AST.Factory<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler, Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder>
        {
            protected override Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler(ref location);
            }
            protected override Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler(text);
            }
            public override Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder CreateBuilder(Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler node)
            {
                return new Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder(node);
            }
        }

        public Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler Copy(global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> description = default, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral dTSID = default, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral creationName = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> objectName = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> forceExecValue = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> execValue = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> forceExecutionResult = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> disabled = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> failPackageOnFailure = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> failParentOnFailure = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> maxErrorCount = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> iSOLevel = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> localeID = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> transactionOption = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> delayValidation = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> execValueType = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>> eventID = default, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral eventName = default, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral refId = default, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPropertyExpression> propertyExpressions = default, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxVariable> variables = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions>> loggingOptions = default, global::System.Nullable<global::Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables>> executables = default, global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPrecedenceConstraint> precedenceConstraints = default, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.CreateEventHandler(
                description.HasValue? description.Value : this.Description, 
                dTSID ?? this.DTSID, 
                creationName ?? this.CreationName, 
                objectName.HasValue? objectName.Value : this.ObjectName, 
                forceExecValue.HasValue? forceExecValue.Value : this.ForceExecValue, 
                execValue.HasValue? execValue.Value : this.ExecValue, 
                forceExecutionResult.HasValue? forceExecutionResult.Value : this.ForceExecutionResult, 
                disabled.HasValue? disabled.Value : this.Disabled, 
                failPackageOnFailure.HasValue? failPackageOnFailure.Value : this.FailPackageOnFailure, 
                failParentOnFailure.HasValue? failParentOnFailure.Value : this.FailParentOnFailure, 
                maxErrorCount.HasValue? maxErrorCount.Value : this.MaxErrorCount, 
                iSOLevel.HasValue? iSOLevel.Value : this.ISOLevel, 
                localeID.HasValue? localeID.Value : this.LocaleID, 
                transactionOption.HasValue? transactionOption.Value : this.TransactionOption, 
                delayValidation.HasValue? delayValidation.Value : this.DelayValidation, 
                execValueType.HasValue? execValueType.Value : this.ExecValueType, 
                eventID.HasValue? eventID.Value : this.EventID, 
                eventName ?? this.EventName, 
                refId ?? this.RefId, 
                propertyExpressions ?? this.PropertyExpressions, 
                variables ?? this.Variables, 
                loggingOptions.HasValue? loggingOptions.Value : this.LoggingOptions, 
                executables.HasValue? executables.Value : this.Executables, 
                precedenceConstraints ?? this.PrecedenceConstraints
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        protected override global::Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            var result = Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance.CreateEventHandler(ctx.Apply(this.Description), ctx.Apply(this.DTSID), ctx.Apply(this.CreationName), ctx.Apply(this.ObjectName), ctx.Apply(this.ForceExecValue), ctx.Apply(this.ExecValue), ctx.Apply(this.ForceExecutionResult), ctx.Apply(this.Disabled), ctx.Apply(this.FailPackageOnFailure), ctx.Apply(this.FailParentOnFailure), ctx.Apply(this.MaxErrorCount), ctx.Apply(this.ISOLevel), ctx.Apply(this.LocaleID), ctx.Apply(this.TransactionOption), ctx.Apply(this.DelayValidation), ctx.Apply(this.ExecValueType), ctx.Apply(this.EventID), ctx.Apply(this.EventName), ctx.Apply(this.RefId), ctx.Apply(this.PropertyExpressions), ctx.Apply(this.Variables), ctx.Apply(this.LoggingOptions), ctx.Apply(this.Executables), ctx.Apply(this.PrecedenceConstraints));
            return result;
        }
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler>
        {
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> description;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> dTSID;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> creationName;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> objectName;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> forceExecValue;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> execValue;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> forceExecutionResult;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> disabled;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> failPackageOnFailure;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> failParentOnFailure;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> maxErrorCount;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> iSOLevel;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> localeID;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> transactionOption;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> delayValidation;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> execValueType;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> eventID;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> eventName;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> refId;
            global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPropertyExpression> propertyExpressions;
            SequenceBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxPropertyExpression> propertyExpressionsBuilder;
            global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxVariable> variables;
            SequenceBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxVariable> variablesBuilder;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions> loggingOptions;
            global::Zenletia.Common.AST.BaseBuilder.Member<Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables> executables;
            global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPrecedenceConstraint> precedenceConstraints;
            SequenceBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxPrecedenceConstraint> precedenceConstraintsBuilder;
            public Builder(Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler origin = default)
                : base(origin)
            {
                if ((object)origin != null)
                {
                    if ((origin.Description.HasValue))
                    {
                        this.description.Value = origin.Description.Value;
                    }
                    this.dTSID.Value = origin.DTSID;
                    this.creationName.Value = origin.CreationName;
                    if ((origin.ObjectName.HasValue))
                    {
                        this.objectName.Value = origin.ObjectName.Value;
                    }
                    if ((origin.ForceExecValue.HasValue))
                    {
                        this.forceExecValue.Value = origin.ForceExecValue.Value;
                    }
                    if ((origin.ExecValue.HasValue))
                    {
                        this.execValue.Value = origin.ExecValue.Value;
                    }
                    if ((origin.ForceExecutionResult.HasValue))
                    {
                        this.forceExecutionResult.Value = origin.ForceExecutionResult.Value;
                    }
                    if ((origin.Disabled.HasValue))
                    {
                        this.disabled.Value = origin.Disabled.Value;
                    }
                    if ((origin.FailPackageOnFailure.HasValue))
                    {
                        this.failPackageOnFailure.Value = origin.FailPackageOnFailure.Value;
                    }
                    if ((origin.FailParentOnFailure.HasValue))
                    {
                        this.failParentOnFailure.Value = origin.FailParentOnFailure.Value;
                    }
                    if ((origin.MaxErrorCount.HasValue))
                    {
                        this.maxErrorCount.Value = origin.MaxErrorCount.Value;
                    }
                    if ((origin.ISOLevel.HasValue))
                    {
                        this.iSOLevel.Value = origin.ISOLevel.Value;
                    }
                    if ((origin.LocaleID.HasValue))
                    {
                        this.localeID.Value = origin.LocaleID.Value;
                    }
                    if ((origin.TransactionOption.HasValue))
                    {
                        this.transactionOption.Value = origin.TransactionOption.Value;
                    }
                    if ((origin.DelayValidation.HasValue))
                    {
                        this.delayValidation.Value = origin.DelayValidation.Value;
                    }
                    if ((origin.ExecValueType.HasValue))
                    {
                        this.execValueType.Value = origin.ExecValueType.Value;
                    }
                    if ((origin.EventID.HasValue))
                    {
                        this.eventID.Value = origin.EventID.Value;
                    }
                    this.eventName.Value = origin.EventName;
                    this.refId.Value = origin.RefId;
                    this.propertyExpressions = origin.PropertyExpressions;
                    this.variables = origin.Variables;
                    if ((origin.LoggingOptions.HasValue))
                    {
                        this.loggingOptions.Value = origin.LoggingOptions.Value;
                    }
                    if ((origin.Executables.HasValue))
                    {
                        this.executables.Value = origin.Executables.Value;
                    }
                    this.precedenceConstraints = origin.PrecedenceConstraints;
                }
            }
            public override int TypeId
            {
                get
                {
                    return global::Snowflake.SnowConvert.Dtsx.AST.DtsxConstants.EventHandler;
                }
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral Description
            {
                get
                {
                    return this.description.Value;
                }
                set
                {
                    this.description.SetValue(value, this);
                }
            }
            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.description);
            }
            public void SetDescriptionBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.description.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetDescriptionSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.description);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral DTSID
            {
                get
                {
                    return this.dTSID.Value;
                }
                set
                {
                    this.dTSID.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "DTSID value can't be null."), this);
                }
            }
            public TBuilder GetDTSIDBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.dTSID);
            }
            public void SetDTSIDBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.dTSID.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetDTSIDSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.dTSID);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral CreationName
            {
                get
                {
                    return this.creationName.Value;
                }
                set
                {
                    this.creationName.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "CreationName value can't be null."), this);
                }
            }
            public TBuilder GetCreationNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.creationName);
            }
            public void SetCreationNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.creationName.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetCreationNameSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.creationName);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral ObjectName
            {
                get
                {
                    return this.objectName.Value;
                }
                set
                {
                    this.objectName.SetValue(value, this);
                }
            }
            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.objectName);
            }
            public void SetObjectNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.objectName.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetObjectNameSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.objectName);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral ForceExecValue
            {
                get
                {
                    return this.forceExecValue.Value;
                }
                set
                {
                    this.forceExecValue.SetValue(value, this);
                }
            }
            public TBuilder GetForceExecValueBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.forceExecValue);
            }
            public void SetForceExecValueBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.forceExecValue.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetForceExecValueSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.forceExecValue);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral ExecValue
            {
                get
                {
                    return this.execValue.Value;
                }
                set
                {
                    this.execValue.SetValue(value, this);
                }
            }
            public TBuilder GetExecValueBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.execValue);
            }
            public void SetExecValueBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.execValue.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetExecValueSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.execValue);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral ForceExecutionResult
            {
                get
                {
                    return this.forceExecutionResult.Value;
                }
                set
                {
                    this.forceExecutionResult.SetValue(value, this);
                }
            }
            public TBuilder GetForceExecutionResultBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.forceExecutionResult);
            }
            public void SetForceExecutionResultBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.forceExecutionResult.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetForceExecutionResultSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.forceExecutionResult);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral Disabled
            {
                get
                {
                    return this.disabled.Value;
                }
                set
                {
                    this.disabled.SetValue(value, this);
                }
            }
            public TBuilder GetDisabledBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.disabled);
            }
            public void SetDisabledBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.disabled.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetDisabledSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.disabled);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral FailPackageOnFailure
            {
                get
                {
                    return this.failPackageOnFailure.Value;
                }
                set
                {
                    this.failPackageOnFailure.SetValue(value, this);
                }
            }
            public TBuilder GetFailPackageOnFailureBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.failPackageOnFailure);
            }
            public void SetFailPackageOnFailureBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.failPackageOnFailure.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetFailPackageOnFailureSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.failPackageOnFailure);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral FailParentOnFailure
            {
                get
                {
                    return this.failParentOnFailure.Value;
                }
                set
                {
                    this.failParentOnFailure.SetValue(value, this);
                }
            }
            public TBuilder GetFailParentOnFailureBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.failParentOnFailure);
            }
            public void SetFailParentOnFailureBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.failParentOnFailure.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetFailParentOnFailureSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.failParentOnFailure);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral MaxErrorCount
            {
                get
                {
                    return this.maxErrorCount.Value;
                }
                set
                {
                    this.maxErrorCount.SetValue(value, this);
                }
            }
            public TBuilder GetMaxErrorCountBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.maxErrorCount);
            }
            public void SetMaxErrorCountBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.maxErrorCount.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetMaxErrorCountSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.maxErrorCount);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral ISOLevel
            {
                get
                {
                    return this.iSOLevel.Value;
                }
                set
                {
                    this.iSOLevel.SetValue(value, this);
                }
            }
            public TBuilder GetISOLevelBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.iSOLevel);
            }
            public void SetISOLevelBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.iSOLevel.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetISOLevelSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.iSOLevel);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral LocaleID
            {
                get
                {
                    return this.localeID.Value;
                }
                set
                {
                    this.localeID.SetValue(value, this);
                }
            }
            public TBuilder GetLocaleIDBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.localeID);
            }
            public void SetLocaleIDBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.localeID.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetLocaleIDSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.localeID);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral TransactionOption
            {
                get
                {
                    return this.transactionOption.Value;
                }
                set
                {
                    this.transactionOption.SetValue(value, this);
                }
            }
            public TBuilder GetTransactionOptionBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.transactionOption);
            }
            public void SetTransactionOptionBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.transactionOption.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetTransactionOptionSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.transactionOption);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral DelayValidation
            {
                get
                {
                    return this.delayValidation.Value;
                }
                set
                {
                    this.delayValidation.SetValue(value, this);
                }
            }
            public TBuilder GetDelayValidationBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.delayValidation);
            }
            public void SetDelayValidationBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.delayValidation.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetDelayValidationSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.delayValidation);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral ExecValueType
            {
                get
                {
                    return this.execValueType.Value;
                }
                set
                {
                    this.execValueType.SetValue(value, this);
                }
            }
            public TBuilder GetExecValueTypeBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.execValueType);
            }
            public void SetExecValueTypeBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.execValueType.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetExecValueTypeSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.execValueType);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral EventID
            {
                get
                {
                    return this.eventID.Value;
                }
                set
                {
                    this.eventID.SetValue(value, this);
                }
            }
            public TBuilder GetEventIDBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.eventID);
            }
            public void SetEventIDBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.eventID.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetEventIDSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.eventID);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral EventName
            {
                get
                {
                    return this.eventName.Value;
                }
                set
                {
                    this.eventName.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "EventName value can't be null."), this);
                }
            }
            public TBuilder GetEventNameBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.eventName);
            }
            public void SetEventNameBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.eventName.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetEventNameSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.eventName);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral RefId
            {
                get
                {
                    return this.refId.Value;
                }
                set
                {
                    this.refId.SetValue(value ?? throw new global::System.ArgumentNullException(nameof(value), "RefId value can't be null."), this);
                }
            }
            public TBuilder GetRefIdBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.refId);
            }
            public void SetRefIdBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral
            {
                this.refId.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral> GetRefIdSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>(this, (b) => ref b.refId);
            }
            public global::Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxPropertyExpression> PropertyExpressionsBuilder
            {
                get
                {
                    return this.propertyExpressionsBuilder ?? (this.propertyExpressionsBuilder = CreateSequenceBuilder(this.propertyExpressions));
                }
            }
            public global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPropertyExpression> PropertyExpressions
            {
                get
                {
                    return this.propertyExpressions;
                }
                set
                {
                    this.propertyExpressions = value;
                    this.SetModified();
                    this.propertyExpressionsBuilder = null;
                }
            }
            public global::Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxVariable> VariablesBuilder
            {
                get
                {
                    return this.variablesBuilder ?? (this.variablesBuilder = CreateSequenceBuilder(this.variables));
                }
            }
            public global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxVariable> Variables
            {
                get
                {
                    return this.variables;
                }
                set
                {
                    this.variables = value;
                    this.SetModified();
                    this.variablesBuilder = null;
                }
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions LoggingOptions
            {
                get
                {
                    return this.loggingOptions.Value;
                }
                set
                {
                    this.loggingOptions.SetValue(value, this);
                }
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions.Builder GetLoggingOptionsBuilder()
            {
                return this.GetLoggingOptionsBuilder(Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions.Factory);
            }
            public TBuilder GetLoggingOptionsBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.loggingOptions);
            }
            public void SetLoggingOptionsBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions
            {
                this.loggingOptions.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions> GetLoggingOptionsSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions>(this, (b) => ref b.loggingOptions);
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables Executables
            {
                get
                {
                    return this.executables.Value;
                }
                set
                {
                    this.executables.SetValue(value, this);
                }
            }
            public Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables.Builder GetExecutablesBuilder()
            {
                return this.GetExecutablesBuilder(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables.Factory);
            }
            public TBuilder GetExecutablesBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables
                where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.executables);
            }
            public void SetExecutablesBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables
            {
                this.executables.SetBuilder(builder, this);
            }
            public global::Zenletia.Common.AST.MemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables> GetExecutablesSlot()
            {
                return CreateMemberProxy<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler.Builder, Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables>(this, (b) => ref b.executables);
            }
            public global::Zenletia.Common.AST.SequenceBuilder<Snowflake.SnowConvert.Dtsx.AST.DtsxPrecedenceConstraint> PrecedenceConstraintsBuilder
            {
                get
                {
                    return this.precedenceConstraintsBuilder ?? (this.precedenceConstraintsBuilder = CreateSequenceBuilder(this.precedenceConstraints));
                }
            }
            public global::Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPrecedenceConstraint> PrecedenceConstraints
            {
                get
                {
                    return this.precedenceConstraints;
                }
                set
                {
                    this.precedenceConstraints = value;
                    this.SetModified();
                    this.precedenceConstraintsBuilder = null;
                }
            }
            protected override Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return
                    this.Origin.Copy(
                        description: this.description.Builder?.Build() ?? this.description.Value, 
                        dTSID: this.dTSID.GetValue(), 
                        creationName: this.creationName.GetValue(), 
                        objectName: this.objectName.Builder?.Build() ?? this.objectName.Value, 
                        forceExecValue: this.forceExecValue.Builder?.Build() ?? this.forceExecValue.Value, 
                        execValue: this.execValue.Builder?.Build() ?? this.execValue.Value, 
                        forceExecutionResult: this.forceExecutionResult.Builder?.Build() ?? this.forceExecutionResult.Value, 
                        disabled: this.disabled.Builder?.Build() ?? this.disabled.Value, 
                        failPackageOnFailure: this.failPackageOnFailure.Builder?.Build() ?? this.failPackageOnFailure.Value, 
                        failParentOnFailure: this.failParentOnFailure.Builder?.Build() ?? this.failParentOnFailure.Value, 
                        maxErrorCount: this.maxErrorCount.Builder?.Build() ?? this.maxErrorCount.Value, 
                        iSOLevel: this.iSOLevel.Builder?.Build() ?? this.iSOLevel.Value, 
                        localeID: this.localeID.Builder?.Build() ?? this.localeID.Value, 
                        transactionOption: this.transactionOption.Builder?.Build() ?? this.transactionOption.Value, 
                        delayValidation: this.delayValidation.Builder?.Build() ?? this.delayValidation.Value, 
                        execValueType: this.execValueType.Builder?.Build() ?? this.execValueType.Value, 
                        eventID: this.eventID.Builder?.Build() ?? this.eventID.Value, 
                        eventName: this.eventName.GetValue(), 
                        refId: this.refId.GetValue(), 
                        propertyExpressions: this.propertyExpressionsBuilder?.Build() ?? this.propertyExpressions, 
                        variables: this.variablesBuilder?.Build() ?? this.variables, 
                        loggingOptions: this.loggingOptions.Builder?.Build() ?? this.loggingOptions.Value, 
                        executables: this.executables.Builder?.Build() ?? this.executables.Value, 
                        precedenceConstraints: this.precedenceConstraintsBuilder?.Build() ?? this.precedenceConstraints
                        , trackerTokenSource: this.CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return
                        Snowflake.SnowConvert.Dtsx.AST.DtsxEmit.Instance
                            .EventHandler(
                                dTSID: this.dTSID.GetValue()
                                , creationName: this.creationName.GetValue()
                                , eventName: this.eventName.GetValue()
                                , refId: this.refId.GetValue()
                                , description: this.description.Builder?.Build() ?? this.description.Value
                                , objectName: this.objectName.Builder?.Build() ?? this.objectName.Value
                                , forceExecValue: this.forceExecValue.Builder?.Build() ?? this.forceExecValue.Value
                                , execValue: this.execValue.Builder?.Build() ?? this.execValue.Value
                                , forceExecutionResult: this.forceExecutionResult.Builder?.Build() ?? this.forceExecutionResult.Value
                                , disabled: this.disabled.Builder?.Build() ?? this.disabled.Value
                                , failPackageOnFailure: this.failPackageOnFailure.Builder?.Build() ?? this.failPackageOnFailure.Value
                                , failParentOnFailure: this.failParentOnFailure.Builder?.Build() ?? this.failParentOnFailure.Value
                                , maxErrorCount: this.maxErrorCount.Builder?.Build() ?? this.maxErrorCount.Value
                                , iSOLevel: this.iSOLevel.Builder?.Build() ?? this.iSOLevel.Value
                                , localeID: this.localeID.Builder?.Build() ?? this.localeID.Value
                                , transactionOption: this.transactionOption.Builder?.Build() ?? this.transactionOption.Value
                                , delayValidation: this.delayValidation.Builder?.Build() ?? this.delayValidation.Value
                                , execValueType: this.execValueType.Builder?.Build() ?? this.execValueType.Value
                                , eventID: this.eventID.Builder?.Build() ?? this.eventID.Value
                                , propertyExpressions: this.propertyExpressionsBuilder?.Build() ?? this.propertyExpressions
                                , variables: this.variablesBuilder?.Build() ?? this.variables
                                , loggingOptions: this.loggingOptions.Builder?.Build() ?? this.loggingOptions.Value
                                , executables: this.executables.Builder?.Build() ?? this.executables.Value
                                , precedenceConstraints: this.precedenceConstraintsBuilder?.Build() ?? this.precedenceConstraints
                            );
                    }
                    catch (System.ArgumentNullException exc)
                    {
                        throw this.GetMissingMemberException(exc);
                    }
                }
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal sealed class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler>
        {
            internal const long uniqueKey = 639276723910239381L;
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler node, Context ctx)
            {
                node.Description.Serialize(ctx);
                ctx.Write(node.DTSID);
                ctx.Write(node.CreationName);
                node.ObjectName.Serialize(ctx);
                node.ForceExecValue.Serialize(ctx);
                node.ExecValue.Serialize(ctx);
                node.ForceExecutionResult.Serialize(ctx);
                node.Disabled.Serialize(ctx);
                node.FailPackageOnFailure.Serialize(ctx);
                node.FailParentOnFailure.Serialize(ctx);
                node.MaxErrorCount.Serialize(ctx);
                node.ISOLevel.Serialize(ctx);
                node.LocaleID.Serialize(ctx);
                node.TransactionOption.Serialize(ctx);
                node.DelayValidation.Serialize(ctx);
                node.ExecValueType.Serialize(ctx);
                node.EventID.Serialize(ctx);
                ctx.Write(node.EventName);
                ctx.Write(node.RefId);
                node.PropertyExpressions.Serialize(ctx);
                node.Variables.Serialize(ctx);
                node.LoggingOptions.Serialize(ctx);
                node.Executables.Serialize(ctx);
                node.PrecedenceConstraints.Serialize(ctx);
            }
            protected override Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler CreateObject(Context ctx)
            {
                return new Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler(
                    description: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , dTSID: (Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral)ctx.Read()
                    , creationName: (Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral)ctx.Read()
                    , objectName: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , forceExecValue: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , execValue: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , forceExecutionResult: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , disabled: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , failPackageOnFailure: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , failParentOnFailure: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , maxErrorCount: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , iSOLevel: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , localeID: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , transactionOption: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , delayValidation: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , execValueType: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , eventID: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral>.Read(ctx)
                    , eventName: (Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral)ctx.Read()
                    , refId: (Snowflake.SnowConvert.Dtsx.AST.DtsxLiteral)ctx.Read()
                    , propertyExpressions: Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPropertyExpression>.Read(ctx)
                    , variables: Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxVariable>.Read(ctx)
                    , loggingOptions: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxLoggingOptions>.Read(ctx)
                    , executables: Zenletia.Common.AST.Option<Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables>.Read(ctx)
                    , precedenceConstraints: Zenletia.Common.AST.Sequence<Snowflake.SnowConvert.Dtsx.AST.DtsxPrecedenceConstraint>.Read(ctx)
                    , __filler: 0
                );
            }
        }
    }
}
