using System;
using System.Collections.ObjectModel;
using System.Linq;
using UICWagennummerLib;
using ZusiFahrpultLib;
using Bremsbauart = ZusiKlassenLib.Vehicle.Bremsbauart;

namespace ZusiZugvorbereiter.Data
{
    /// <summary>
    /// One vehicle of the train as the forms show it, taken from the vehicle data Zusi sends.
    /// Values the protocol does not carry keep their default.
    /// </summary>
    public class VehicleInfo : IVehicleInfo
    {
        public double AdditionalBrakeWeight { get; set; }
        public int CountEmptyAxles { get; set; }
        public int CountLoadedAxles { get; set; }
        public int CountBrakedAxles { get; set; }
        public BrakeSetting EffectiveBrakeSetting { get; set; }
        public string Gattung { get; set; }
        public bool HasDiscBrake { get; set; }
        public bool HasNBUe { get; set; }
        public bool HasTB0Only { get; set; }
        public bool HasShoeBrake { get; set; }
        public bool HasSingleReleaseBrake { get; set; }
        public string Kennbuchstaben { get; set; } = string.Empty;
        public int Length { get; set; }
        public int LengthTenth { get; set; }
        public double LengthAbsolute { get; set; }
        public double Payload { get; set; }
        public string Remarks { get; set; }
        public UICWagennummer UICNumber { get; set; }
        public double WeightTotal { get; set; }
        /// <summary>
        /// [0] R+Mg, [1] unused, [2] R, [3] P, [4] G.
        /// </summary>
        public ObservableCollection<double> BrakeWeights { get; } = new ObservableCollection<double> { 0, 0, 0, 0, 0 };
        /// <summary>
        /// [0] first class, [1] second class.
        /// </summary>
        public ObservableCollection<int> Seats { get; } = new ObservableCollection<int> { 0, 0 };

        protected VehicleInfo()
        {
        }

        public VehicleInfo(FahrzeugDaten f)
        {
            EffectiveBrakeSetting = f.HighestBrakeSetting;
            Gattung = f.Gattung;
            // the code letters are the lowercase letters of the Gattung, e.g. "anos" of "Eanos"
            Kennbuchstaben = new string((f.Gattung ?? string.Empty).Where(char.IsLower).ToArray());
            HasDiscBrake = f.BrakeModel == Bremsbauart.Disc;
            HasShoeBrake = f.BrakeModel == Bremsbauart.GreyIronShoe || f.BrakeModel == Bremsbauart.K_Shoe || f.BrakeModel == Bremsbauart.LL_Shoe;
            HasSingleReleaseBrake = f.BrakeModel == Bremsbauart.Matrossow;
            var tenths = (int)Math.Round(f.Length * 10.0);
            Length = tenths / 10;
            LengthTenth = tenths % 10;
            LengthAbsolute = f.Length;
            Payload = f.Payload;
            WeightTotal = f.MassTotal;
            if (f.Payload > 0)
                CountLoadedAxles = f.CountAxels;
            else
                CountEmptyAxles = f.CountAxels;
            if (EffectiveBrakeSetting != BrakeSetting.Unknown && EffectiveBrakeSetting != BrakeSetting.BrakeOff)
                CountBrakedAxles = f.CountAxels;
            UICNumber = new UICWagennummer(f.NVRNummer);
            Seats[0] = f.CountSeats1;
            Seats[1] = f.CountSeats2;

            int slot = EffectiveBrakeSetting switch
            {
                BrakeSetting.R_Mg => 0,
                BrakeSetting.R => 2,
                BrakeSetting.P or BrakeSetting.P_Mg => 3,
                BrakeSetting.G => 4,
                _ => -1
            };
            if (slot >= 0)
                BrakeWeights[slot] = f.AvailableBrakeSettings.FirstOrDefault(b => b.BrakeSetting == EffectiveBrakeSetting)?.BrakeWeight ?? f.BrakeWeight;
        }
    }

    public class CoachInfo : VehicleInfo
    {
        public CoachInfo(FahrzeugDaten f) : base(f)
        {
        }
    }

    public class FreightCarInfo : VehicleInfo
    {
        public FreightCarInfo(FahrzeugDaten f) : base(f)
        {
        }
    }

    /// <summary>
    /// A row of totals (or of reductions) in the wagon list.
    /// </summary>
    public class SumInfo : VehicleInfo
    {
        public SumInfo()
        {
        }
    }

    /// <summary>
    /// Counts of the vehicles by brake kind and brake setting; index 0 of G, P, R and RMg counts
    /// the vehicles with a graduated release, index 1 those with a single release.
    /// </summary>
    public class BrakesMatrix
    {
        public int DiscBrakes { get; set; }
        public int ShoeBrakes { get; set; }
        public int[] G { get; } = new int[2];
        public int[] P { get; } = new int[2];
        public int[] R { get; } = new int[2];
        public int[] RMg { get; } = new int[2];

        public void Clear()
        {
            DiscBrakes = ShoeBrakes = 0;
            Array.Clear(G);
            Array.Clear(P);
            Array.Clear(R);
            Array.Clear(RMg);
        }
    }
}
