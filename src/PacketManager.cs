/*
 * Draws a random reward packet and applies it to PlayerProgression. WeightedRandomizePacket picks
 * a packet kind using weights that shift as OpenedPackets grows, and RandomizePacket picks a kind
 * uniformly. Both pass the kind to RandomizeChild, which picks a concrete part, episode or vehicle
 * from what is still missing. UpdateProgression then raises the matching packet count or level, or
 * sets the owned flag. That can make a vehicle or episode available and so remove it from later
 * draws.
 */
using System;
using System.Linq;
using UnityEngine;

public class PacketManager
{
    public Packet WeightedRandomizePacket(Packet previousPacket)
    {
        // There is one weight slot per PacketType name. Only the first three slots are filled, so
        // the enum needs at least three names, any further kinds keep weight 0, and each slot
        // index is later cast to a PacketType value.
        var possibleTokens = new float[System.Enum.GetNames(typeof(Enums.PacketType)).Length];
        // The tiers are based on packets opened so far: under 50, 50 to 99, then 100 and up. Each
        // tier's weights add up to 1, although ChooseByProbability scales by the total anyway.
        if (PlayerProgression.Statsit.OpenedPackets < 50)
        {
            possibleTokens[0] = 0.75f;
            possibleTokens[1] = 0.2f;
            possibleTokens[2] = 0.05f;
        }
        else if (PlayerProgression.Statsit.OpenedPackets >= 50 && PlayerProgression.Statsit.OpenedPackets < 100)
        {
            possibleTokens[0] = 0.2f;
            possibleTokens[1] = 0.7f;
            possibleTokens[2] = 0.1f;
        }
        else
        {
            possibleTokens[0] = 0.3f;
            possibleTokens[1] = 0.5f;
            possibleTokens[2] = 0.2f;
        }

        int randomPacketType = ChooseByProbability(possibleTokens);
        return RandomizeChild((Enums.PacketType)randomPacketType);
    }

    /// <summary>
    /// Roulette-wheel pick: a point is placed in [0, total], then the weights are walked,
    /// subtracting each one until the point falls inside a weight. Example with 0.75, 0.2, 0.05 and
    /// Random.value 0.9: 0.9 is not below 0.75, which leaves 0.15; that is below 0.2, so the result
    /// is index 1.
    /// </summary>
    private int ChooseByProbability(float[] probs) {
        float total = 0;

        foreach (float elem in probs)
        {
            total += elem;
        }
        float randomPoint = UnityEngine.Random.value * total;

        for (int i = 0; i < probs.Length; i++)
        {
            if (randomPoint < probs[i]) return i;
            else randomPoint -= probs[i];
        }
        // Reached when the point lands exactly on total (Random.value can be 1) or when float
        // rounding leaves a remainder.
        return probs.Length - 1;
    }

    public Packet RandomizePacket()
    {
        // Integer Random.Range excludes its upper bound, so each index from 0 to count minus 1 is
        // equally likely. This is also the reroll used when a category is empty.
        var randomPacketType = (Enums.PacketType)UnityEngine.Random.Range(0, System.Enum.GetNames(typeof(Enums.PacketType)).Length);
        return RandomizeChild(randomPacketType);
    }

    /// <summary>
    /// Every empty category rerolls through RandomizePacket, so a call returns only once some
    /// category still offers an unowned part, an unavailable episode or a vehicle that can be
    /// upgraded.
    /// </summary>
    private Packet RandomizeChild(Enums.PacketType type)
    {
        switch (type)
        {
            case Enums.PacketType.Character:
                var unownedParts = PlayerProgression.CharacterParts.Where(x => x.Owned == false).ToList();
                if (unownedParts.Count > 0)
                {
                    var randomPart = unownedParts[UnityEngine.Random.Range(0, unownedParts.Count)];
                    return new CharacterPacket() { CharacterPartType = randomPart.CharacterPartType, Index = randomPart.Index };
                }
                else return RandomizePacket();

            case Enums.PacketType.Episode:
                // Candidates are episodes whose Available is false; for the shown episodes, that
                // means not bought and still short of PacketsNeeded.
                var options = PlayerProgression.Episodes.Where(x => x.Available == false).Select(x => x.Code).ToList();
                if (options.Count > 0)
                {
                    var randomPacketEpisode = options[UnityEngine.Random.Range(0, options.Count)];
                    return new EpisodePacket() { EpisodeCode = randomPacketEpisode };
                }
                else return RandomizePacket();

            case Enums.PacketType.Car:
                Enums.CarPacketType carPacketType;
                var availableCount = PlayerProgression.Vehicles.Where(x => x.Available && x.Level < 98).ToList().Count;
                var availableCarsAll = PlayerProgression.Vehicles.Where(x => x.Available == true).Select(x => x.GetID()).ToList();
                // With every vehicle already available there is nothing left to unlock, so only an
                // upgrade can be drawn.
                if (PlayerProgression.Vehicles.Where(x => x.Available == false).Count() == 0)
                {
                    carPacketType = Enums.CarPacketType.CarUpdate;
                }
                else
                {
                    // Uniform over the two kinds a box can give: a key or an upgrade.
                    carPacketType = UnityEngine.Random.Range(0, 2) == 0 ? Enums.CarPacketType.CarKey : Enums.CarPacketType.CarUpdate;
                }
                CarPacket newCarPacket = null;
                if (carPacketType == Enums.CarPacketType.CarUpdate)
                {
                    // A level below 98 keeps a car in this list. The Level setter rejects 99 or
                    // more, so a car at 97 is upgraded to 98 and then drops out.
                    var availableCars = PlayerProgression.Vehicles.Where(x => x.Available && x.Level < 98).Select(x => x.GetID()).ToList();
                    if (availableCars.Count == 0)
                    {
                        // Every available car is already at level 98 or above, so another kind is
                        // drawn instead.
                        return RandomizePacket();
                    }
                    var randomCar = availableCars[UnityEngine.Random.Range(0, availableCars.Count)];

                    newCarPacket = new CarPacket()
                    {
                        VehicleCode = randomCar,
                        PacketCode = Enums.CarPacketType.CarUpdate
                    };
                }
                else if (carPacketType == Enums.CarPacketType.CarKey)
                {
                    var notAvailable = PlayerProgression.Vehicles.Where(x => x.Available == false).Select(x => x.GetID()).ToList();
                    if (notAvailable.Count > 0)
                    {
                        var randomCar2 = notAvailable[UnityEngine.Random.Range(0, notAvailable.Count)];

                        newCarPacket = new CarPacket()
                        {
                            VehicleCode = randomCar2,
                            PacketCode = Enums.CarPacketType.CarKey
                        };
                    }
                    else return RandomizePacket();
                }
                return newCarPacket;
            // Any other kind yields an empty CharacterPacket with the default index and part type.
            default:
                return new CharacterPacket();
        }
    }

    /// <summary>
    /// Each lookup takes the first progression entry matching the packet's code and assumes one
    /// exists: FirstOrDefault would return null, and the increment would then throw.
    /// </summary>
    public void UpdateProgression(Packet packet)
    {
        if (packet is CarPacket)
        {
            var car = (packet as CarPacket);

            if (car.PacketCode == Enums.CarPacketType.CarKey)
            {
                PlayerProgression.Vehicles.Where(x => x.GetID() == car.VehicleCode).FirstOrDefault().PacketCount++; ;
            }
            else if (car.PacketCode == Enums.CarPacketType.CarUpdate)
            {
                // This goes through the Level setter, so a car at 98 stays at 98 and no stats
                // event is raised.
                PlayerProgression.Vehicles.Where(x => x.GetID() == car.VehicleCode).FirstOrDefault().Level++;
            }
        }
        else if (packet is EpisodePacket)
        {
            var episode = (packet as EpisodePacket);
            // Each listed episode code increments its own entry's PacketCount; any other code
            // changes nothing.
            switch (episode.EpisodeCode)
            {
                case Enums.Episode.CanyonOne:
                    PlayerProgression.Episodes.Where(x => x.Code == Enums.Episode.CanyonOne).FirstOrDefault().PacketCount++;
                    break;

                case Enums.Episode.WinterOne:
                    PlayerProgression.Episodes.Where(x => x.Code == Enums.Episode.WinterOne).FirstOrDefault().PacketCount++;
                    break;

                case Enums.Episode.CityOne:
                    PlayerProgression.Episodes.Where(x => x.Code == Enums.Episode.CityOne).FirstOrDefault().PacketCount++;
                    break;

                case Enums.Episode.BeachOne:
                    PlayerProgression.Episodes.Where(x => x.Code == Enums.Episode.BeachOne).FirstOrDefault().PacketCount++;
                    break;

                case Enums.Episode.SuzhouOne:
                    PlayerProgression.Episodes.Where(x => x.Code == Enums.Episode.SuzhouOne).FirstOrDefault().PacketCount++;
                    break;

                case Enums.Episode.AfricaOne:
                    PlayerProgression.Episodes.Where(x => x.Code == Enums.Episode.AfricaOne).FirstOrDefault().PacketCount++;
                    break;

                default:
                    break;
            }
        }
        else if (packet is CharacterPacket)
        {
            var character = (packet as CharacterPacket);
            // Marks the drawn part owned.
            PlayerProgression.CharacterParts.Where(x => x.CharacterPartType == character.CharacterPartType && x.Index == character.Index).FirstOrDefault().Owned = true;
        }
    }
}
