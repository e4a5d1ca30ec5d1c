namespace v1
{
    /// <summary>
    /// An event's flags alone (value 0 of EVMnn), as EVMzz_Parametr.
    /// </summary>
    class EVMzz_Parametr_Cuba : EVMzz_Parametr
    {
    }
}
