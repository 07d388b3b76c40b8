using System;
using System.Reflection;
using System.Runtime.CompilerServices;

//
// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
//
[assembly: AssemblyTitle("ChainEditor")]
[assembly: AssemblyDescription("Edit chained presets on a Gaia")]
[assembly: AssemblyCompany("Example Audio, Inc.")]
[assembly: AssemblyProduct("ChainEditor")]
[assembly: AssemblyCopyright("Copyright © Example Audio, Inc. 2005")]
[assembly: AssemblyCulture("")]
[assembly: InternalsVisibleTo("ChainEditor.Tests")]

//
// Version information for an assembly consists of the following four values:
//
//      Major Version
//      Minor Version 
//      Build Number
//      Revision
//
// You can specify all the values or you can use the default the Revision and 
// Build Numbers by using the '*' as shown below:

[assembly: AssemblyVersion("1.0.*")]
