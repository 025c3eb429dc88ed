// Stand-in for the CAD program's native direct-modeling and mechanical-component objects: opaque
// types that the library's wrappers point at.
internal struct AuditFlawImpl
{
}

internal struct AuditReportImpl
{
}

internal struct AuditOperationImpl
{
}

internal struct CyvivikComponentDefinition
{
}

internal struct CyvivikComponentInstance
{
}
