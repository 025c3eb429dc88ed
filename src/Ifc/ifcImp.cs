/*
 * Wraps native IFC descriptors and values in managed objects built on Teigha's DisposableWrapper;
 * each holds a raw pointer that its GetImpObj casts back to the native type before every call into
 * Module1. The two descriptor classes fill their public static readonly fields once, in static
 * constructors that look up each field's own name through RenmeFen.RenmeFenRx. Those descriptor
 * wrappers are made with autoDelete false and release nothing. The four value classes (entity,
 * guid, binary, string) are created only by their own static methods. Their DeleteUnmanagedObject
 * overrides pass a non-null pointer to a class-specific Module1 call and then to Module1.delete
 * with size 8.
 */
using Ice;
using IfcApi = Ice.IfcApi;
using System;

namespace Seltevel.Ifc
{
    /// <summary>
    /// A managed handle to a native vector descriptor. Callers never construct one: the only
    /// instances are the static fields below, shared by every user of the type.
    /// </summary>
    public sealed class IfcVectorDesc : Teigha.Runtime.DisposableWrapper
    {
        /// <summary>
        /// Left empty because the pointer comes from the native lookup and is shared by every
        /// reader of a static field, so disposing one handle must not touch the native descriptor.
        /// </summary>
        protected sealed override void DeleteUnmanagedObject()
        {
        }

        /// <summary>
        /// Reinterprets the stored IntPtr as the native descriptor type; no check is made, so a
        /// field whose lookup gave a null pointer yields null here.
        /// </summary>
        internal unsafe IfcApi.VectorDesc* GetImpObj()
        {
            var ptr = this.UnmanagedObject;
            return (IfcApi.VectorDesc*)ptr.ToPointer();
        }

        /// <summary>
        /// Sets every descriptor field below once, to the native schema's descriptor of the same
        /// name.
        /// </summary>
        static unsafe IfcVectorDesc()
        {
            // Only public static fields match these flags, so adding such a field is enough to
            // have it filled. The fixed block pins the name string and passes a pointer to its
            // first character. Because the field name itself is the lookup key, renaming a field
            // changes which native descriptor it receives. The loop runs inside the static
            // constructor, so every field is set before any code can read one. Order does not
            // matter, since each field is looked up independently.
            foreach (var field in typeof(IfcVectorDesc).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
                fixed (char* name = field.Name)
                    field.SetValue(null, new IfcVectorDesc(RenmeFen.RenmeFenRx.GetVectorDesc(name)));
        }

        /// <summary>
        /// Wraps the pointer with autoDelete false; a null desc still produces a wrapper, holding
        /// IntPtr.Zero.
        /// </summary>
        private unsafe IfcVectorDesc(IfcApi.VectorDesc* desc)
            : base(new IntPtr(desc), false)
        {
        }

        /// <summary>
        /// Each field below is assigned only by the static constructor's reflection loop; no
        /// initializer or other code writes them.
        /// </summary>
        public static readonly IfcVectorDesc Array_1_2_IfcLengthMeasure;
        public static readonly IfcVectorDesc Array_1_2_double;
        public static readonly IfcVectorDesc List_0_IfcInteger;
        public static readonly IfcVectorDesc List_0_int;
        public static readonly IfcVectorDesc List_1_2_IfcLengthMeasure;
        public static readonly IfcVectorDesc List_1_2_IfcPcurve;
        public static readonly IfcVectorDesc List_1_3_IfcLengthMeasure;
        public static readonly IfcVectorDesc List_1_8_IfcSoundValue;
        public static readonly IfcVectorDesc List_1_IfcActorRole;
        public static readonly IfcVectorDesc List_1_IfcAddress;
        public static readonly IfcVectorDesc List_1_IfcAlignment2DHorizontalSegment;
        public static readonly IfcVectorDesc List_1_IfcAlignment2DVerticalSegment;
        public static readonly IfcVectorDesc List_1_IfcAppliedValue;
        public static readonly IfcVectorDesc List_1_IfcBendingParameterSelect;
        public static readonly IfcVectorDesc List_1_IfcBinary;
        public static readonly IfcVectorDesc List_1_IfcCompositeCurveSegment;
        public static readonly IfcVectorDesc List_1_IfcConstraint;
        public static readonly IfcVectorDesc List_1_IfcCostValue;
        public static readonly IfcVectorDesc List_1_IfcCurveStyleFontPattern;
        public static readonly IfcVectorDesc List_1_IfcDateTimeSelect;
        public static readonly IfcVectorDesc List_1_IfcDistanceExpression;
        public static readonly IfcVectorDesc List_1_IfcGridAxis;
        public static readonly IfcVectorDesc List_1_IfcIdentifier;
        public static readonly IfcVectorDesc List_1_IfcIndexedPolygonalFace;
        public static readonly IfcVectorDesc List_1_IfcInteger;
        public static readonly IfcVectorDesc List_1_IfcIrregularTimeSeriesValue;
        public static readonly IfcVectorDesc List_1_IfcLabel;
        public static readonly IfcVectorDesc List_1_IfcLightDistributionData;
        public static readonly IfcVectorDesc List_1_IfcLuminousIntensityDistributionMeasure;
        public static readonly IfcVectorDesc List_1_IfcMaterial;
        public static readonly IfcVectorDesc List_1_IfcMaterialLayer;
        public static readonly IfcVectorDesc List_1_IfcMaterialProfile;
        public static readonly IfcVectorDesc List_1_IfcObjectDefinition;
        public static readonly IfcVectorDesc List_1_IfcOrientedEdge;
        public static readonly IfcVectorDesc List_1_IfcPhysicalQuantity;
        public static readonly IfcVectorDesc List_1_IfcPlaneAngleMeasure;
        public static readonly IfcVectorDesc List_1_IfcPositiveInteger;
        public static readonly IfcVectorDesc List_1_IfcReal;
        public static readonly IfcVectorDesc List_1_IfcRelAssignsToProjectOrder;
        public static readonly IfcVectorDesc List_1_IfcRepresentation;
        public static readonly IfcVectorDesc List_1_IfcRepresentationMap;
        public static readonly IfcVectorDesc List_1_IfcSectionReinforcementProperties;
        public static readonly IfcVectorDesc List_1_IfcSegmentIndexSelect;
        public static readonly IfcVectorDesc List_1_IfcShapeModel;
        public static readonly IfcVectorDesc List_1_IfcSimpleValue;
        public static readonly IfcVectorDesc List_1_IfcStructuralLoad;
        public static readonly IfcVectorDesc List_1_IfcStructuralLoadOrResult;
        public static readonly IfcVectorDesc List_1_IfcSurfaceTexture;
        public static readonly IfcVectorDesc List_1_IfcTableColumn;
        public static readonly IfcVectorDesc List_1_IfcTableRow;
        public static readonly IfcVectorDesc List_1_IfcText;
        public static readonly IfcVectorDesc List_1_IfcTextFontName;
        public static readonly IfcVectorDesc List_1_IfcTimePeriod;
        public static readonly IfcVectorDesc List_1_IfcTimeSeriesValue;
        public static readonly IfcVectorDesc List_1_IfcURIReference;
        public static readonly IfcVectorDesc List_1_IfcValue;
        public static readonly IfcVectorDesc List_1_List_1_2_IfcLengthMeasure;
        public static readonly IfcVectorDesc List_1_List_2_2_IfcLengthMeasure;
        public static readonly IfcVectorDesc List_1_List_2_2_IfcParameterValue;
        public static readonly IfcVectorDesc List_1_List_3_3_IfcLengthMeasure;
        public static readonly IfcVectorDesc List_1_List_3_3_IfcNormalisedRatioMeasure;
        public static readonly IfcVectorDesc List_1_List_3_3_IfcParameterValue;
        public static readonly IfcVectorDesc List_1_List_3_3_IfcPositiveInteger;
        public static readonly IfcVectorDesc List_1_List_3_IfcPositiveInteger;
        public static readonly IfcVectorDesc List_1_unsigned_int;
        public static readonly IfcVectorDesc List_2_2_IfcGridAxis;
        public static readonly IfcVectorDesc List_2_2_IfcLengthMeasure;
        public static readonly IfcVectorDesc List_2_2_IfcParameterValue;
        public static readonly IfcVectorDesc List_2_2_IfcVector;
        public static readonly IfcVectorDesc List_2_3_IfcLengthMeasure;
        public static readonly IfcVectorDesc List_2_3_IfcReal;
        public static readonly IfcVectorDesc List_2_3_double;
        public static readonly IfcVectorDesc List_2_IfcAxis2Placement3D;
        public static readonly IfcVectorDesc List_2_IfcCartesianPoint;
        public static readonly IfcVectorDesc List_2_IfcDistanceExpression;
        public static readonly IfcVectorDesc List_2_IfcInteger;
        public static readonly IfcVectorDesc List_2_IfcParameterValue;
        public static readonly IfcVectorDesc List_2_IfcPositiveInteger;
        public static readonly IfcVectorDesc List_2_IfcPositiveLengthMeasure;
        public static readonly IfcVectorDesc List_2_IfcProfileDef;
        public static readonly IfcVectorDesc List_2_IfcReal;
        public static readonly IfcVectorDesc List_2_IfcStructuralLoad;
        public static readonly IfcVectorDesc List_2_List_2_IfcCartesianPoint;
        public static readonly IfcVectorDesc List_2_List_2_IfcReal;
        public static readonly IfcVectorDesc List_2_double;
        public static readonly IfcVectorDesc List_3_3_IfcLengthMeasure;
        public static readonly IfcVectorDesc List_3_3_IfcNormalisedRatioMeasure;
        public static readonly IfcVectorDesc List_3_3_IfcParameterValue;
        public static readonly IfcVectorDesc List_3_3_IfcPositiveInteger;
        public static readonly IfcVectorDesc List_3_3_IfcRatioMeasure;
        public static readonly IfcVectorDesc List_3_4_int;
        public static readonly IfcVectorDesc List_3_IfcCartesianPoint;
        public static readonly IfcVectorDesc List_3_IfcPositiveInteger;
        public static readonly IfcVectorDesc List_3_IfcTextureVertex;
        public static readonly IfcVectorDesc Set_0_IfcCurve;
        public static readonly IfcVectorDesc Set_0_IfcPresentationStyle;
        public static readonly IfcVectorDesc Set_0_IfcPresentationStyleSelect;
        public static readonly IfcVectorDesc Set_1_2_IfcTrimmingSelect;
        public static readonly IfcVectorDesc Set_1_5_IfcSurfaceStyleElementSelect;
        public static readonly IfcVectorDesc Set_1_IfcActorSelect;
        public static readonly IfcVectorDesc Set_1_IfcAppliedValue;
        public static readonly IfcVectorDesc Set_1_IfcApproval;
        public static readonly IfcVectorDesc Set_1_IfcBoundaryCurve;
        public static readonly IfcVectorDesc Set_1_IfcClassificationItem;
        public static readonly IfcVectorDesc Set_1_IfcClassificationNotationFacet;
        public static readonly IfcVectorDesc Set_1_IfcClassificationNotationSelect;
        public static readonly IfcVectorDesc Set_1_IfcClassificationSelect;
        public static readonly IfcVectorDesc Set_1_IfcClosedShell;
        public static readonly IfcVectorDesc Set_1_IfcConnectedFaceSet;
        public static readonly IfcVectorDesc Set_1_IfcConstraint;
        public static readonly IfcVectorDesc Set_1_IfcCovering;
        public static readonly IfcVectorDesc Set_1_IfcCurve;
        public static readonly IfcVectorDesc Set_1_IfcDayInMonthNumber;
        public static readonly IfcVectorDesc Set_1_IfcDayInWeekNumber;
        public static readonly IfcVectorDesc Set_1_IfcDefinitionSelect;
        public static readonly IfcVectorDesc Set_1_IfcDerivedUnitElement;
        public static readonly IfcVectorDesc Set_1_IfcDistributionControlElement;
        public static readonly IfcVectorDesc Set_1_IfcDocumentInformation;
        public static readonly IfcVectorDesc Set_1_IfcDocumentReference;
        public static readonly IfcVectorDesc Set_1_IfcDocumentSelect;
        public static readonly IfcVectorDesc Set_1_IfcDraughtingCalloutElement;
        public static readonly IfcVectorDesc Set_1_IfcElement;
        public static readonly IfcVectorDesc Set_1_IfcFace;
        public static readonly IfcVectorDesc Set_1_IfcFaceBound;
        public static readonly IfcVectorDesc Set_1_IfcFillAreaStyleTileShapeSelect;
        public static readonly IfcVectorDesc Set_1_IfcFillStyleSelect;
        public static readonly IfcVectorDesc Set_1_IfcGeometricSetSelect;
        public static readonly IfcVectorDesc Set_1_IfcLayeredItem;
        public static readonly IfcVectorDesc Set_1_IfcLibraryReference;
        public static readonly IfcVectorDesc Set_1_IfcMaterial;
        public static readonly IfcVectorDesc Set_1_IfcMaterialConstituent;
        public static readonly IfcVectorDesc Set_1_IfcMonthInYearNumber;
        public static readonly IfcVectorDesc Set_1_IfcObject;
        public static readonly IfcVectorDesc Set_1_IfcObjectDefinition;
        public static readonly IfcVectorDesc Set_1_IfcOrganization;
        public static readonly IfcVectorDesc Set_1_IfcPerson;
        public static readonly IfcVectorDesc Set_1_IfcPhysicalQuantity;
        public static readonly IfcVectorDesc Set_1_IfcPresentationStyleAssignment;
        public static readonly IfcVectorDesc Set_1_IfcPresentationStyleSelect;
        public static readonly IfcVectorDesc Set_1_IfcProduct;
        public static readonly IfcVectorDesc Set_1_IfcProperty;
        public static readonly IfcVectorDesc Set_1_IfcPropertySetDefinition;
        public static readonly IfcVectorDesc Set_1_IfcPropertyTemplate;
        public static readonly IfcVectorDesc Set_1_IfcReinforcementBarProperties;
        public static readonly IfcVectorDesc Set_1_IfcRelaxation;
        public static readonly IfcVectorDesc Set_1_IfcRepresentationContext;
        public static readonly IfcVectorDesc Set_1_IfcRepresentationItem;
        public static readonly IfcVectorDesc Set_1_IfcResourceObjectSelect;
        public static readonly IfcVectorDesc Set_1_IfcRoot;
        public static readonly IfcVectorDesc Set_1_IfcShell;
        public static readonly IfcVectorDesc Set_1_IfcSpatialElement;
        public static readonly IfcVectorDesc Set_1_IfcSpatialStructureElement;
        public static readonly IfcVectorDesc Set_1_IfcStructuralLoadGroup;
        public static readonly IfcVectorDesc Set_1_IfcStructuralResultGroup;
        public static readonly IfcVectorDesc Set_1_IfcStyleAssignmentSelect;
        public static readonly IfcVectorDesc Set_1_IfcStyledItem;
        public static readonly IfcVectorDesc Set_1_IfcUnit;
        public static readonly IfcVectorDesc Set_1_IfcVertexBasedTextureMap;
        public static readonly IfcVectorDesc Set_1_IfcWorkTime;
        public static readonly IfcVectorDesc Set_2_IfcProfileDef;
    }

    /// <summary>
    /// A managed handle to a native selector descriptor, filled and shared in the same way as
    /// IfcVectorDesc: only through its static fields, never released.
    /// </summary>
    public sealed class IfcSelectorDesc : Teigha.Runtime.DisposableWrapper
    {
        /// <summary>
        /// Empty for the same reason as in IfcVectorDesc: the native descriptor is shared through a
        /// static field and is not owned by this handle.
        /// </summary>
        protected sealed override void DeleteUnmanagedObject()
        {
        }

        /// <summary>
        /// Casts the stored IntPtr to the native selector type without checking it for null.
        /// </summary>
        internal unsafe IfcApi.SelectorDesc* GetImpObj()
        {
            var ptr = UnmanagedObject;
            return (IfcApi.SelectorDesc*)ptr.ToPointer();
        }

        /// <summary>
        /// Sets every descriptor field below once, as IfcVectorDesc does.
        /// </summary>
        static unsafe IfcSelectorDesc()
        {
            // Same scheme as IfcVectorDesc, but each name goes to GetSelectorDesc; the public
            // static field name is the lookup key, and a null result still becomes a wrapper
            // around IntPtr.Zero.
            foreach (var field in typeof(IfcSelectorDesc).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
                fixed (char* name = field.Name)
                    field.SetValue(null, new IfcSelectorDesc(RenmeFen.RenmeFenRx.GetSelectorDesc(name)));
        }

        /// <summary>
        /// Private and used only by the static constructor; autoDelete false matches the empty
        /// DeleteUnmanagedObject.
        /// </summary>
        private unsafe IfcSelectorDesc(IfcApi.SelectorDesc* desc)
            : base(new IntPtr(desc), false)
        {
        }

        /// <summary>
        /// Assigned only by the static constructor's loop, from each field's own name.
        /// </summary>
        public static readonly IfcSelectorDesc IfcActorSelect;
        public static readonly IfcSelectorDesc IfcAppliedValueSelect;
        public static readonly IfcSelectorDesc IfcAxis2Placement;
        public static readonly IfcSelectorDesc IfcBendingParameterSelect;
        public static readonly IfcSelectorDesc IfcBooleanOperand;
        public static readonly IfcSelectorDesc IfcCharacterStyleSelect;
        public static readonly IfcSelectorDesc IfcClassificationNotationSelect;
        public static readonly IfcSelectorDesc IfcClassificationReferenceSelect;
        public static readonly IfcSelectorDesc IfcClassificationSelect;
        public static readonly IfcSelectorDesc IfcColour;
        public static readonly IfcSelectorDesc IfcColourOrFactor;
        public static readonly IfcSelectorDesc IfcConditionCriterionSelect;
        public static readonly IfcSelectorDesc IfcCoordinateReferenceSystemSelect;
        public static readonly IfcSelectorDesc IfcCsgSelect;
        public static readonly IfcSelectorDesc IfcCurveFontOrScaledCurveFontSelect;
        public static readonly IfcSelectorDesc IfcCurveOrEdgeCurve;
        public static readonly IfcSelectorDesc IfcCurveStyleFontSelect;
        public static readonly IfcSelectorDesc IfcDateTimeSelect;
        public static readonly IfcSelectorDesc IfcDefinedSymbolSelect;
        public static readonly IfcSelectorDesc IfcDefinitionSelect;
        public static readonly IfcSelectorDesc IfcDerivedMeasureValue;
        public static readonly IfcSelectorDesc IfcDocumentSelect;
        public static readonly IfcSelectorDesc IfcDraughtingCalloutElement;
        public static readonly IfcSelectorDesc IfcFillAreaStyleTileShapeSelect;
        public static readonly IfcSelectorDesc IfcFillStyleSelect;
        public static readonly IfcSelectorDesc IfcGeometricSetSelect;
        public static readonly IfcSelectorDesc IfcGridPlacementDirectionSelect;
        public static readonly IfcSelectorDesc IfcHatchLineDistanceSelect;
        public static readonly IfcSelectorDesc IfcLayeredItem;
        public static readonly IfcSelectorDesc IfcLibrarySelect;
        public static readonly IfcSelectorDesc IfcLightDistributionDataSourceSelect;
        public static readonly IfcSelectorDesc IfcMaterialSelect;
        public static readonly IfcSelectorDesc IfcMeasureValue;
        public static readonly IfcSelectorDesc IfcMetricValueSelect;
        public static readonly IfcSelectorDesc IfcModulusOfRotationalSubgradeReactionSelect;
        public static readonly IfcSelectorDesc IfcModulusOfSubgradeReactionSelect;
        public static readonly IfcSelectorDesc IfcModulusOfTranslationalSubgradeReactionSelect;
        public static readonly IfcSelectorDesc IfcObjectReferenceSelect;
        public static readonly IfcSelectorDesc IfcOrientationSelect;
        public static readonly IfcSelectorDesc IfcPointOrVertexPoint;
        public static readonly IfcSelectorDesc IfcPresentationStyleSelect;
        public static readonly IfcSelectorDesc IfcProcessSelect;
        public static readonly IfcSelectorDesc IfcProductRepresentationSelect;
        public static readonly IfcSelectorDesc IfcProductSelect;
        public static readonly IfcSelectorDesc IfcPropertySetDefinitionSelect;
        public static readonly IfcSelectorDesc IfcResourceObjectSelect;
        public static readonly IfcSelectorDesc IfcResourceSelect;
        public static readonly IfcSelectorDesc IfcRotationalStiffnessSelect;
        public static readonly IfcSelectorDesc IfcSegmentIndexSelect;
        public static readonly IfcSelectorDesc IfcShell;
        public static readonly IfcSelectorDesc IfcSimpleValue;
        public static readonly IfcSelectorDesc IfcSizeSelect;
        public static readonly IfcSelectorDesc IfcSolidOrShell;
        public static readonly IfcSelectorDesc IfcSpaceBoundarySelect;
        public static readonly IfcSelectorDesc IfcSpecularHighlightSelect;
        public static readonly IfcSelectorDesc IfcStructuralActivityAssignmentSelect;
        public static readonly IfcSelectorDesc IfcStyleAssignmentSelect;
        public static readonly IfcSelectorDesc IfcSurfaceOrFaceSurface;
        public static readonly IfcSelectorDesc IfcSurfaceStyleElementSelect;
        public static readonly IfcSelectorDesc IfcSymbolStyleSelect;
        public static readonly IfcSelectorDesc IfcTextFontSelect;
        public static readonly IfcSelectorDesc IfcTextStyleSelect;
        public static readonly IfcSelectorDesc IfcTimeOrRatioSelect;
        public static readonly IfcSelectorDesc IfcTranslationalStiffnessSelect;
        public static readonly IfcSelectorDesc IfcTrimmingSelect;
        public static readonly IfcSelectorDesc IfcUnit;
        public static readonly IfcSelectorDesc IfcValue;
        public static readonly IfcSelectorDesc IfcWarpingStiffnessSelect;

        /// <summary>
        /// Builds a new managed string on every read by copying the native characters up to the
        /// terminating zero. Later native changes do not affect a string already returned, and a
        /// null pointer from the native call gives an empty string rather than null.
        /// </summary>
        public unsafe string Name
        {
            get
            {
                return new string(Module1.rya(this.GetImpObj()));
            }
        }
    }

    /// <summary>
    /// A managed handle to a native entity. Whether disposing it releases native memory depends on
    /// the autoDelete flag passed at creation.
    /// </summary>
    public sealed class IfcEntity : Teigha.Runtime.DisposableWrapper
    {
        /// <summary>
        /// When a non-null pointer is held, the native object first goes to Module1.sap and then to
        /// Module1.delete with size 8, in that order. A wrapper around IntPtr.Zero skips both
        /// calls.
        /// </summary>
        protected unsafe sealed override void DeleteUnmanagedObject()
        {
            var api = GetImpObj();
            if (api != null)
            {
                Module1.sap(api);
                Module1.delete(api, 8);
            }
        }

        /// <summary>
        /// private protected on a sealed class leaves this reachable only from inside IfcEntity, so
        /// CreateIfcEntity is the only way other code in the assembly gets an instance.
        /// </summary>
        private unsafe protected IfcEntity(
            nint unmanagedPointer, bool autoDelete
        ) : base(unmanagedPointer, autoDelete)
        { }

        /// <summary>
        /// Casts the stored IntPtr to the native entity type; the properties below pass it on
        /// unchecked.
        /// </summary>
        internal unsafe IfcApi.Entity* GetImpObj()
        {
            var ptr = UnmanagedObject;
            return (IfcApi.Entity*)ptr.ToPointer();
        }

        /// <summary>
        /// The caller chooses ownership: true makes this wrapper responsible for the native entity
        /// at disposal, false leaves it with whoever supplied the pointer.
        /// </summary>
        internal static IfcEntity CreateIfcEntity(
            nint unmanagedPointer, bool autodelete
        )
        {
            return new IfcEntity(unmanagedPointer, autodelete);
        }

        /// <summary>
        /// Returned as Module1.san gives it, with no managed caching, so each read makes a native
        /// call.
        /// </summary>
        public unsafe int IfcId
        {
            get
            {
                return Module1.san(this.GetImpObj());
            }
        }

        /// <summary>
        /// Read from Module1.sam on each access; nothing is stored on the managed side.
        /// </summary>
        public unsafe bool IsNull
        {
            get
            {
                return Module1.sam(this.GetImpObj());
            }
        }

        /// <summary>
        /// Builds a fresh IfcEntityDesc on every read, so two reads give distinct wrapper objects
        /// even for the same native descriptor.
        /// </summary>
        public unsafe IfcEntityDesc IsA
        {
            get
            {
                var api_this = GetImpObj();
                var api_desc = Module1.sal(api_this);
                // A null native descriptor becomes a null result instead of a wrapper around a
                // null pointer.
                if (api_desc == null) return null;
                return new IfcEntityDesc(api_desc);
            }
        }

        /// <summary>
        /// The answer comes from Module1.sai, given this entity and the descriptor's native
        /// pointer.
        /// </summary>
        public unsafe bool IsKindOf(IfcEntityDesc desc)
        {
            var api_this = GetImpObj();
            // A null desc throws NullReferenceException here, before any native call is made.
            var api_desc = desc.GetImpObj();
            return Module1.sai(api_this, api_desc);
        }
    }

    /// <summary>
    /// A managed handle to a native GUID, made either by Create, which owns the new object, or by
    /// CreateIfcGuid with caller-chosen ownership.
    /// </summary>
    public sealed class IfcGuid : Teigha.Runtime.DisposableWrapper
    {
        /// <summary>
        /// Same teardown order as IfcEntity, with Module1.saf in place of Module1.sap. A null
        /// pointer skips both calls, which covers a Create whose allocation returned null.
        /// </summary>
        protected unsafe sealed override void DeleteUnmanagedObject()
        {
            var api = GetImpObj();
            if (api != null)
            {
                Module1.saf(api);
                Module1.delete(api, 8);
            }
        }

        /// <summary>
        /// Reachable only inside this sealed class, so Create and CreateIfcGuid are the only ways
        /// to get an instance.
        /// </summary>
        private unsafe protected IfcGuid(
            nint unmanagedPointer, bool autoDelete
        ) : base(unmanagedPointer, autoDelete)
        { }

        internal unsafe IfcApi.Guid* GetImpObj()
        {
            var ptr = UnmanagedObject;
            return (IfcApi.Guid*)ptr.ToPointer();
        }

        internal static IfcGuid CreateIfcGuid(
            nint unmanagedPointer, bool autodelete
        )
        {
            return new IfcGuid(unmanagedPointer, autodelete);
        }

        /// <summary>
        /// Gets a block of size 8 from Module1.@new, passes it to Module1.sad, and wraps the result
        /// with autoDelete true, so the new wrapper owns it.
        /// </summary>
        public static unsafe IfcGuid Create()
        {
            // The size 8 here matches the size passed to Module1.delete in DeleteUnmanagedObject.
            var api = (IfcApi.Guid*)Module1.@new(8);
            IfcApi.Guid* apiResult;
            try
            {
                // When Module1.@new returns null, Module1.sad is not called and the wrapper gets
                // IntPtr.Zero. DeleteUnmanagedObject then skips its native calls for that wrapper.
                if (api != null)
                    apiResult = Module1.sad(api);
                else
                    apiResult = null;
            }
            catch
            {
                // If Module1.sad throws, no wrapper exists yet to own the block, so it is handed
                // to Module1.delete here before the exception is rethrown unchanged.
                Module1.delete(api, 8);
                throw;
            }
            // Wraps whatever Module1.sad returned; that pointer, not the one from Module1.@new, is
            // what later disposal passes to Module1.saf and Module1.delete.
            return CreateIfcGuid(new IntPtr(apiResult), true);
        }

        /// <summary>
        /// Copies the native text into a new managed string on each call; a null native pointer
        /// gives an empty string.
        /// </summary>
        public unsafe string GetBase64()
        {
            var api_this = GetImpObj();
            return new string(Module1.saa(api_this));
        }

        /// <summary>
        /// Same copying rule as GetBase64, with the characters coming from Module1.rzz.
        /// </summary>
        public unsafe string GetText()
        {
            var api_this = GetImpObj();
            return new string(Module1.rzz(api_this));
        }

        /// <summary>
        /// Casting to object makes the null checks compare references and avoids calling this
        /// operator again. Tracing the cases: both null gives true; exactly one null gives false;
        /// two non-null wrappers, even the same one, go to Module1.rzy.
        /// </summary>
        public static unsafe bool operator ==(IfcGuid a, IfcGuid b)
        {
            if ((object)a == null)
                return (object)b == null;
            if ((object)b == null)
                return false;
            var api_a = a.GetImpObj();
            var api_b = b.GetImpObj();
            // The result depends only on the native comparison, not on whether a and b are the
            // same wrapper object.
            return Module1.rzy(api_a, api_b);
        }

        /// <summary>
        /// Defined as the negation of ==, so it follows the same null cases: one null operand gives
        /// true, two nulls give false.
        /// </summary>
        public static bool operator !=(IfcGuid a, IfcGuid b)
        {
            return !(a == b);
        }
    }

    /// <summary>
    /// A managed handle to a native binary value, read and changed bit by bit through Module1 calls
    /// on the held pointer.
    /// </summary>
    public sealed class IfcBinary : Teigha.Runtime.DisposableWrapper
    {
        /// <summary>
        /// Passes a non-null pointer to Module1.rzx and then to Module1.delete with size 8; a null
        /// pointer skips both.
        /// </summary>
        protected unsafe sealed override void DeleteUnmanagedObject()
        {
            var api = GetImpObj();
            if (api != null)
            {
                Module1.rzx(api);
                Module1.delete(api, 8);
            }
        }

        /// <summary>
        /// Only code inside this sealed class can call this, so CreateIfcBinary is the entry point
        /// for the rest of the assembly.
        /// </summary>
        private unsafe protected IfcBinary(
            nint unmanagedPointer, bool autoDelete
        ) : base(unmanagedPointer, autoDelete)
        { }

        internal unsafe IfcApi.Binary* GetImpObj()
        {
            var ptr = UnmanagedObject;
            return (IfcApi.Binary*)ptr.ToPointer();
        }

        /// <summary>
        /// The autodelete flag decides whether disposing this wrapper runs the teardown in
        /// DeleteUnmanagedObject.
        /// </summary>
        internal static IfcBinary CreateIfcBinary(
            nint unmanagedPointer, bool autodelete
        )
        {
            return new IfcBinary(unmanagedPointer, autodelete);
        }

        /// <summary>
        /// Returns a new managed copy of the native text on every call; a null native result
        /// becomes an empty string.
        /// </summary>
        public unsafe string GetEncodedString()
        {
            var api_this = GetImpObj();
            return new string(Module1.rzv(api_this));
        }

        /// <summary>
        /// No range check is made here: i goes to Module1.rzt unchanged, so valid indices are
        /// whatever the native side accepts, presumably below NumBits.
        /// </summary>
        public unsafe bool GetBit(UInt32 i)
        {
            var api_this = GetImpObj();
            return Module1.rzt(api_this, i);
        }

        /// <summary>
        /// nBits is passed through unchanged; any check against the current size is left to
        /// Module1.rzs.
        /// </summary>
        public unsafe void Resize(UInt32 nBits)
        {
            var api_this = GetImpObj();
            Module1.rzs(api_this, nBits);
        }

        /// <summary>
        /// Works in place on the native value; this wrapper keeps no managed copy that would need
        /// resetting.
        /// </summary>
        public unsafe void Clear()
        {
            var api_this = GetImpObj();
            Module1.rzr(api_this);
        }

        /// <summary>
        /// Read from the native object on each access, so it reflects any earlier Resize or Clear.
        /// </summary>
        public unsafe bool IsEmpty
        {
            get
            {
                var api_this = GetImpObj();
                return Module1.rzq(api_this);
            }
        }

        /// <summary>
        /// Read natively on each access. If the native count is wider than 32 bits, the cast keeps
        /// only its low 32 bits in the default unchecked context.
        /// </summary>
        public unsafe UInt32 NumBits
        {
            get
            {
                var api_this = GetImpObj();
                return (UInt32)Module1.rzp(api_this);
            }
        }
    }

    /// <summary>
    /// A managed handle to a native string value, which is read by copying and changed only through
    /// SetEmpty.
    /// </summary>
    public sealed class IfcString : Teigha.Runtime.DisposableWrapper
    {
        /// <summary>
        /// Passes a non-null pointer to Module1.sbf and then to Module1.delete with size 8; a
        /// wrapper around IntPtr.Zero skips both.
        /// </summary>
        protected unsafe sealed override void DeleteUnmanagedObject()
        {
            var api = GetImpObj();
            if (api != null)
            {
                Module1.sbf(api);
                Module1.delete(api, 8);
            }
        }

        /// <summary>
        /// Reachable only from inside this sealed class; code elsewhere obtains instances through
        /// CreateIfcString.
        /// </summary>
        private unsafe protected IfcString(
            nint unmanagedPointer, bool autoDelete
        ) : base(unmanagedPointer, autoDelete)
        { }

        internal unsafe IfcApi.String* GetImpObj()
        {
            var ptr = UnmanagedObject;
            return (IfcApi.String*)ptr.ToPointer();
        }

        /// <summary>
        /// Ownership follows autodelete: true makes disposal run the teardown above, false leaves
        /// the native string to its supplier.
        /// </summary>
        internal static IfcString CreateIfcString(
            nint unmanagedPointer, bool autodelete
        )
        {
            return new IfcString(unmanagedPointer, autodelete);
        }

        /// <summary>
        /// Unlike IfcBinary.IsEmpty this is a method, not a property; each call asks Module1.rzg
        /// afresh.
        /// </summary>
        public unsafe bool IsEmpty()
        {
            var api_this = GetImpObj();
            return Module1.rzg(api_this);
        }

        /// <summary>
        /// Changes the native string in place; strings already returned by GetString keep their old
        /// text, since each is a separate managed copy.
        /// </summary>
        public unsafe void SetEmpty()
        {
            var api_this = GetImpObj();
            Module1.rzf(api_this);
        }

        /// <summary>
        /// Copies the native characters up to the terminating zero into a new managed string on
        /// each call; a null native pointer yields an empty string.
        /// </summary>
        public unsafe string GetString()
        {
            var api_this = GetImpObj();
            return new string(Module1.rze(api_this));
        }
    }
}
