using System.Runtime.CompilerServices;

// The package (006) enables 005's internal rules and starts its project listener.
[assembly: InternalsVisibleTo("ZalbeRia.VSDM.Package")]
