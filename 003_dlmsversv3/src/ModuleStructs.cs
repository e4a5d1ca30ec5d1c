/// <summary>
/// Arguments of the exports CloseSession2 and GetSpdsEventDesc, which take no field of them.
/// </summary>
public struct SESSION2
{
}

public struct SPDS_EVENT
{
}
