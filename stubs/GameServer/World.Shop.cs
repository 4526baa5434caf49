// Stand-in for the game's servers: the shop area's part of the world (the goods each shop has on sale, the refresh
// pools, the store's product catalog and the purchase orders) and the tables its replies read.
using System.Collections.Generic;
using NetProto;
using Newtonsoft.Json;

public partial class World
{
    public Dictionary<uint, List<msg_goods>> shop_goods = new Dictionary<uint, List<msg_goods>>();   // on sale now (else the table's)
    public Dictionary<uint, List<msg_goods>> shop_pool = new Dictionary<uint, List<msg_goods>>();    // what a refresh draws from, in turn
    public Dictionary<uint, int> shop_pool_next = new Dictionary<uint, int>();
    public Dictionary<string, int> products = new Dictionary<string, int>();   // store product id -> recharge_galrinex row
    public List<string> open_orders = new List<string>();                      // orders given out and not yet paid
    public uint order_seq;
    public List<uint> first_buy_ids = new List<uint>();                        // offers already bought (row id % 1000)
    public uint mon_card_days, next_treasure_uid = 100;

    [JsonIgnore] public readonly Table shopTable = new Table("shop"), rechargeTable = new Table("recharge_galrinex");
}
