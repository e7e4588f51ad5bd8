/*
 * Read-only view of one vehicle for consumers such as the wagon list: axle counts, brake features
 * and weights, lengths, payload, total weight, remarks, seats and the UIC number, all exposed
 * through getters with no setters.
 */
using System.Collections.ObjectModel;
using ZusiKlassenLib;
using ZusiFahrpultLib;
using UICWagennummerLib;

namespace ZusiZugvorbereiter.Data
{
    public interface IVehicleInfo
    {
        double AdditionalBrakeWeight { get; }
        int CountEmptyAxles { get; }
        int CountLoadedAxles { get; }
        int CountBrakedAxles { get; }
        BrakeSetting EffectiveBrakeSetting { get; }
        string Gattung { get; }
        bool HasDiscBrake { get; }
        bool HasNBUe { get; }
        bool HasTB0Only { get; }
        bool HasShoeBrake { get; }
        bool HasSingleReleaseBrake { get; }
        string Kennbuchstaben { get; }
        int Length { get; }
        int LengthTenth { get; }
        double LengthAbsolute { get; }
        double Payload { get; }
        string Remarks { get; }
        UICWagennummer UICNumber { get; }
        double WeightTotal { get; }
        /// <summary>
        /// An ObservableCollection raises change notifications when items are added or removed, so
        /// bound views update without polling.
        /// </summary>
        ObservableCollection<double> BrakeWeights { get; }
        ObservableCollection<int> Seats { get; }
    }
}
