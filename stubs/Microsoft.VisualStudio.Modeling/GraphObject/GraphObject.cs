// Stand-in for the DSL modeling SDK (not served by any registry): routing enums of the diagram layer; state only.
namespace Microsoft.VisualStudio.Modeling.Diagrams.GraphObject
{
	/// <summary>How a connector is routed between its shapes.</summary>
	public enum VGRoutingStyle
	{
		VGRouteNone,
		VGRouteStraight,
		VGRouteOrgChartNS,
		VGRouteRightAngle,
		VGRouteTreeNS
	}

	/// <summary>How crossing connectors are drawn.</summary>
	public enum VGPageLineJumpCode
	{
		NoJumps,
		Arc,
		Gap
	}
}
