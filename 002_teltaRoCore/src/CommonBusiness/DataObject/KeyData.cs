/*
 * Record that Realm stores and Newtonsoft fills from JSON, with each property mapped to a JSON
 * field of the same name. Code is the Realm primary key, so each stored Code must be unique.
 */
using Newtonsoft.Json;
using Realms;

namespace teltaRo.Core.CommonBusiness.DataObject;

public class KeyData : RealmObject
{
    [PrimaryKey]
    [JsonProperty("Code")]
    public string Code { get; set; }

    [JsonProperty("CodeDescription")]
    public string CodeDescription { get; set; }

    [JsonProperty("VehicleComment")]
    public string VehicleComment { get; set; }

    [JsonProperty("VehicleLocationComment")]
    public string VehicleLocationComment { get; set; }
}
