/*
 * Vehicle-related enumerations plus one interface. VehicleKind and Zugsammelschiene are bit flags
 * meant to be OR-combined, and VehicleKind also carries composite masks for testing a value
 * against groups of its bits. IDrivetrain pairs a DrivetrainType with a name. The remaining enums
 * have no Flags attribute, so each value names a single choice.
 */
using System;

namespace ZusiKlassenLib.Vehicle
{
    /// <summary>
    /// The low bits 0x01–0x08 hold the power source and bits 0x10–0x100 the vehicle category, so
    /// one value can carry one of each; for example, Diesel | RailCar is 0x22.
    /// </summary>
    [Flags]
    public enum VehicleKind
    {
        Unknown                 = 0x00,
        Steam                   = 0x01,
        Diesel                  = 0x02,
        Electric                = 0x04,
        Battery                 = 0x08,

        Locomotive              = 0x10,
        RailCar                 = 0x20,
        Coach                   = 0x40,
        FreightWagon            = 0x80,
        ServiceWagon            = 0x100,

        /// <summary>
        /// Masks are tested with a bitwise AND: 0x22 &amp; IsPowered (0x30) gives 0x20, which is
        /// nonzero, so a diesel rail car counts as powered.
        /// </summary>
        IsPowered               = Locomotive | RailCar,
        IsWaggon                = Coach | FreightWagon | ServiceWagon,
        /// <summary>
        /// KindMask (0x1F0) strips the power-source bits: 0x22 &amp; 0x1F0 leaves 0x20, which is
        /// RailCar.
        /// </summary>
        KindMask                = Locomotive | RailCar | Coach | FreightWagon | ServiceWagon
    }

    [Flags]
    public enum Zugsammelschiene
    {
        /// <summary>
        /// Zero means no bit is set; every other member is its own bit, so several supply systems
        /// can be set together.
        /// </summary>
        Unbekannt               = 0x00,
        V1000AC                 = 0x01,
        V1000DC                 = 0x02,
        V1500AC                 = 0x04,
        V1500DC                 = 0x08,
        V3000AC                 = 0x10,
        V3000DC                 = 0x20,
        Andere                  = 0x40
    }

    public interface IDrivetrain
    {
        DrivetrainType DrivetrainType { get; }
        string Name { get; }
    }

    /// <summary>
    /// Not an actual Zusi3 Type, but still: Should there be a tool to create .trn files or something like a
    /// BVE converter, this enum should prove helpful.
    /// </summary>
    public enum DrivetrainType
    {
        None                            = 0,
        Simple                          = 1,
        DieselHydraulic                 = 2,
        ElectricSeriesMotor             = 3,
        ElectricThreePhaseMotor         = 4
    }

    /// <summary>
    /// Values run in sequence rather than as single bits, so compare them by equality and do not
    /// combine them.
    /// </summary>
    public enum Bremsstellung
    {
        Unknown                         = 0x00,
        G                               = 0x01,
        P                               = 0x02,
        P_Mg                            = 0x03,
        R                               = 0x04,
        R_Mg                            = 0x05
    }

    public enum Bremsbauart
    {
        /// <summary>
        /// Zero is the default value of an unset field of this type.
        /// </summary>
        Undefined                       = 0x00,
        Disc                            = 0x01,
        GreyIronShoe                    = 0x02,
        K_Shoe                          = 0x03,
        LL_Shoe                         = 0x04,
        Matrossow                       = 0x05
    }

    public enum DoorSystem
    {
        None                            = 0x00,
        SAT                             = 0x01,
        TB0                             = 0x02,
        TB5                             = 0x03,
        SST                             = 0x04,
        TAV                             = 0x05,
        UIC_WTB                         = 0x06,
        SBahn                           = 0x07
    }

    /// <summary>
    /// Cabin-to-Drivenheit Mapping
    /// </summary>
    public enum CabMode
    {
        /// <summary>
        /// Führerräume = Antriebsheiten
        /// </summary>
        Both                        = 0x00,
        /// <summary>
        /// Kein Führerraum mit Antriebsheit verbunden
        /// </summary>
        None                        = 0x01,
        /// <summary>
        /// Nur vorderer Führerraum verbunden
        /// </summary>
        ForwardOnly                 = 0x02,
        /// <summary>
        /// Beide Führerstände verschieden
        /// </summary>
        BothDifferent               = 0x03
    }

}
