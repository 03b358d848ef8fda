/*
 * Picks a customization part the player does not own yet and wraps it in a color, sticker or
 * hubcap packet. The type is drawn uniformly in RandomizePacket or by fixed weights in
 * WeightedRandomizePacket. RandomizeChild then picks a random unowned part of that type, or draws
 * again uniformly when that type has none left. UpdateProgression marks the part owned in
 * PlayerProgression, and it must be called before that part stops being offered.
 */
using UnityEngine;
using System;
using System.Linq;

public class CustomizationPacketManager {

	public CustomizationPacket WeightedRandomizePacket(CustomizationPacket previousPacket)
	{
        // One weight per packet type. Only the first three weights are set, and any further types
        // stay at 0.
        float[] probabilities = new float[Enum.GetNames(typeof(Enums.CustomizationPacketType)).Length];
        probabilities[0] = 0.4f;
        probabilities[1] = 0.3f;
        probabilities[2] = 0.2f;

        int typeIndex = ChooseByProbability(probabilities);

        return RandomizeChild((Enums.CustomizationPacketType)typeIndex);
    }

    private int ChooseByProbability(float[] probs)
    {
        float total = 0;

        foreach (float elem in probs)
        {
            total += elem;
        }

        // Walks the weights, subtracting each one until the point falls inside a weight. With 0.4,
        // 0.3 and 0.2 the total is 0.9; a point of 0.5 skips index 0, leaving 0.1, and lands on
        // index 1.
        float randomPoint = UnityEngine.Random.value * total;

        for (int i = 0; i < probs.Length; i++)
        {
            if (randomPoint < probs[i])
            {
                return i;
            }
            else
            {
                randomPoint -= probs[i];
            }
        }
        // Reached when the point is not below any remaining weight, as when Random.value returns
        // 1.
        return probs.Length - 1;
    }

    public CustomizationPacket RandomizePacket()
	{
		// Get random packet type; with every part owned there is nothing to give
		if (BellariaUtils.HowManyCustomizationItemsThereAreLeftToUnlock() == 0)
			return null;


		// Integer Random.Range excludes its maximum, so each packet type has an equal chance.
		Enums.CustomizationPacketType type = (Enums.CustomizationPacketType)UnityEngine.Random.Range (0, Enum.GetNames (typeof(Enums.CustomizationPacketType)).Length);

		return RandomizeChild (type);
	}

	/// <summary>
	/// When every part of the chosen type is owned, another draw is made with a uniformly random
	/// type; when every part of every type is owned, the packet is null.
	/// </summary>
	private CustomizationPacket RandomizeChild (Enums.CustomizationPacketType type)
	{
		switch (type) {
		case Enums.CustomizationPacketType.Color:

			var colors = PlayerProgression.ColorParts.Where (x => !x.Owned).ToList ();

			if (colors.Count > 0) {
				var colorPart = colors [UnityEngine.Random.Range (0, colors.Count)];

				return new ColorPacket { Index = colorPart.Index };
			} else {
				return RandomizePacket ();
			}
			
		case Enums.CustomizationPacketType.Sticker:

			var stickers = PlayerProgression.StickerParts.Where (x => !x.Owned).ToList ();

			if (stickers.Count > 0) {
				var stickerPart = stickers [UnityEngine.Random.Range (0, stickers.Count)];

				return new StickerPacket { Index = stickerPart.Index };
			} else {
				return RandomizePacket ();
			}

		case Enums.CustomizationPacketType.Hubcap:

			var hubcaps = PlayerProgression.HubcapParts.Where (x => !x.Owned).ToList ();

			if (hubcaps.Count > 0) {
				var hubcapPart = hubcaps [UnityEngine.Random.Range (0, hubcaps.Count)];

				return new HubcapPacket { Index = hubcapPart.Index };
			} else {
				return RandomizePacket ();
			}

		default:
			UnityEngine.Debug.Log ("CustomizationPacket def");

			return RandomizePacket ();
			
		}
	}

	public void UpdateProgression(CustomizationPacket packet)
	{
		if (packet is ColorPacket) {
			var color = packet as ColorPacket;
			// A part with the packet's Index must exist in the list. Packets of any other type
			// change nothing.
			PlayerProgression.ColorParts.Where (x => x.Index == color.Index).FirstOrDefault ().Owned = true;

		} else if (packet is StickerPacket) {
			var sticker = packet as StickerPacket;
			PlayerProgression.StickerParts.Where (x => x.Index == sticker.Index).FirstOrDefault ().Owned = true;

		} else if (packet is HubcapPacket) {
			var hubcap = packet as HubcapPacket;
			PlayerProgression.HubcapParts.Where (x => x.Index == hubcap.Index).FirstOrDefault ().Owned = true;
		}
	}
}
