/*
 * Read-only view of a stored chest record plus the loot source it came from. The constructor
 * rejects a null or invalid record. Each property other than Source reads the wrapped record on
 * every access, so later changes to it, such as Opened, show through.
 */
using System;

using JetBrains.Annotations;

using Brimedor.Db;

using TrollsModel.Rules;

using UnityEngine;

// ReSharper disable InconsistentNaming
public class Chest
{
    public Chest([NotNull] DbChest dbChest, LootSourceType dbSource)
    {
        if (dbChest == null)
        {
            throw new ArgumentNullException("dbChest");
        }

        if (!dbChest.Valid)
        {
            // Only records whose Valid flag is true can be wrapped.
            throw new ArgumentException("dbChest.Valid == false");
        }

        DbChest = dbChest;
        source = dbSource;
    }

    private DbChest DbChest { get; set; }

    private LootSourceType source { get; set; }

    public bool Opened
    {
        get
        {
            return DbChest.Opened;
        }
    }

    public int Amount
    {
        get
        {
            return DbChest.Amount;
        }
    }

    public int ConsumableItemId
    {
        get
        {
            return DbChest.ConsumableItemId;
        }
    }

    public LootContentType Content
    {
        get
        {
            return DbChest.Content;
        }
    }

    public int Rarity
    {
        get
        {
            return DbChest.Rarity;
        }
    }

    public UpgradeId UpgradeId
    {
        get
        {
            return DbChest.UpgradeId;
        }
    }

    public LootSourceType Source
    {
        get
        {
            return source;
        }
    }
}
