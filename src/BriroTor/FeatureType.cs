namespace BriroTor
{
    /**
     * The type of a map feature. Route types take the numbers 0 to 31, the same as the road types of
     * RouteProfile; a new FeatureInfo has type 32, Invalid, which also means any type in a search.
     */
    public enum FeatureType
    {
        Motorway,
        MotorwayLink,
        TrunkRoad,
        TrunkRoadLink,
        PrimaryRoad,
        PrimaryRoadLink,
        SecondaryRoad,
        SecondaryRoadLink,
        TertiaryRoad,
        UnclassifiedRoad,
        ResidentialRoad,
        Track,
        ServiceRoad,
        PedestrianRoad,
        VehicularFerry,
        PassengerFerry,
        LivingStreet,
        Cycleway,
        Path,
        Footway,
        Bridleway,
        Steps,
        OtherRoad,
        UnpavedRoad,
        Railway,
        LightRail,
        Subway,
        AerialWay,
        SkiDownhill,
        SkiNordic,
        Waterway,
        UnknownRoute,
        /** No type, or any type in a search. */
        Invalid
    }
}
