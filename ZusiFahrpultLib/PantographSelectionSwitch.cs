namespace ZusiFahrpultLib
{
    /// <summary>
    /// Values are explicit (0 to 2), so they stay stable if the members are reordered.
    /// </summary>
    public enum PantographSelectionSwitch
    {
        /// <summary>
        /// Ohne Wahlschalter baut der Stromabnehmerschalter einfach eine(n) Luftleitung/Ventil.
        /// </summary>
        None = 0,
        /// <summary>
        /// Zur Auswahl des auf- und abzufahrenden Stromabnehmers benutzt der Zug einen Drehschalter.
        /// </summary>
        RotarySwitch = 1,
        /// <summary>
        /// Zur Auswahl des auf- und abzufahrenden Stromabnehmers benutzt der Zug mehrere Luftleitungsventile.
        /// </summary>
        AirLockValves = 2,
    }
}
