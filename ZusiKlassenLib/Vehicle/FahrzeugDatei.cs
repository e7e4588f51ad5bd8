using System;
using System.Xml.Linq;

using ZusiKlassenLib.Common;

namespace ZusiKlassenLib.Vehicle
{
    public static class FahrzeugDatei
    {
        /// <summary>
        /// Classifies a vehicle from its Zusi 3 vehicle file, given relative to the Zusi folders
        /// (content first, then data). It reads the element Zusi/Fahrzeug/Grunddaten and there the
        /// attributes Fahrzeugtyp (VehicleKind, e.g. "Electric, Locomotive"), Zugsammelschiene
        /// (e.g. "V1000AC, V1500DC") and Antriebsmodell (DrivetrainType), each written with the
        /// enum's names; a missing attribute gives Unknown / None.
        /// </summary>
        /// <returns>false when the file is missing, unreadable or names no vehicle kind</returns>
        public static bool ClassifyVehicle(string vehicleFile, out VehicleKind kind, out Zugsammelschiene zugsammelschiene, out DrivetrainType drivetrain)
        {
            kind = VehicleKind.Unknown;
            zugsammelschiene = Zugsammelschiene.Unbekannt;
            drivetrain = DrivetrainType.None;

            DataPathType type = DataPathType.Content;
            string path = Zusi.GetAbsolutePathOf(vehicleFile, ref type);
            if (path == null)
            {
                type = DataPathType.Data;
                path = Zusi.GetAbsolutePathOf(vehicleFile, ref type);
            }
            if (path == null)
                return false;

            XElement grunddaten;
            try
            {
                grunddaten = XDocument.Load(path).Root?.Element("Fahrzeug")?.Element("Grunddaten");
            }
            catch (Exception)
            {
                return false;
            }
            if (grunddaten == null)
                return false;

            Enum.TryParse(grunddaten.GetAttrValue("Zugsammelschiene"), out zugsammelschiene);
            Enum.TryParse(grunddaten.GetAttrValue("Antriebsmodell"), out drivetrain);
            return Enum.TryParse(grunddaten.GetAttrValue("Fahrzeugtyp"), out kind) && (kind & VehicleKind.KindMask) != 0;
        }
    }
}
