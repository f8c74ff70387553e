using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Looks up the BlockData of an id over every block class in this assembly. An id with no class
/// gives the Unknown entry.
/// </summary>
public static class BlockIndex {
    private static readonly BlockData unknown = new BlockData();

    private static readonly Dictionary<ushort, BlockData> blocks = typeof(BlockData).Assembly.GetTypes()
        .Where(type => typeof(BlockData).IsAssignableFrom(type) && !type.IsAbstract)
        .Select(type => (BlockData)Activator.CreateInstance(type))
        .ToDictionary(block => block.blockID);

    public static BlockData Get(ushort id) {
        return blocks.TryGetValue(id, out BlockData block) ? block : unknown;
    }
}
