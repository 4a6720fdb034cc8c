namespace BudgetCompile.Control.LocusEffects
{
    /// <summary>
    /// Different ways that the sprite can moved after it has been spawned
    /// </summary>
    public enum MovementMode
    {
        /// <summary>
        /// The sprite will halt in place
        /// </summary>
        None,
        /// <summary>
        /// The sprite will bounce off the screen edges into an opposite direction random off the line
        /// of the initial movement vector, with limitations
        /// </summary>
        BounceAlongVector,
        /// <summary>
        /// The sprite will move in a straight line and when it hits a screen edge it will stop moving
        /// </summary>
        OneWayAlongVector,
        /// <summary>
        /// The sprite will move along an assigned path once, and when it arrives it will halt
        /// </summary>
        OneWayAlongPath,
        /// <summary>
        /// Sprite will move back-and-forth
        /// </summary>
        Buzz,
        /// <summary>
        /// The movement is defined by the designer
        /// </summary>
        Custom
    }

    /// <summary>
    /// Different ways the sprite can twinkle
    /// </summary>
    public enum BeaconEffectStyles
    {
        /// <summary>
        /// The sprite does not twinkle
        /// </summary>
        None,
        /// <summary>
        /// The sprite shrinks and fades out and then reappears in a new location
        /// </summary>
        Shrink,
        HeartBeat
    }

    /// <summary>
    /// Where the Locus display is centered on the screen
    /// </summary>
    public enum AnchoringMode
    {
        /// <summary>
        /// The Locus will be centered in one of 9 corners
        /// </summary>
        AutoCorner,
        /// <summary>
        /// The locus will placed in the center of the screen (0, 0) is top left
        /// </summary>
        Center,
        /// <summary>
        /// The locus will be placed in the center of the screen offset by a given amount
        /// </summary>
        CenterOffset,
        /// <summary>
        /// The locus will be anchored in the center of the primary monitor
        /// </summary>
        CenterMonitor
    }

    /// <summary>
    /// How the locus is positioned on the screen when it is configured usng the AutoCorner setting
    /// </summary>
    public enum AnchoringCorner
    {
        NW, N, NE, W, Center, E, SW, S, SE
    }
}
