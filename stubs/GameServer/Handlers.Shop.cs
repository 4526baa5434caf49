// Stand-in for the game's servers: replies of the shop area (the shops' goods, buying with in-game currency, refreshing
// with diamonds) and of the diamond store (purchase orders, and the grant once the store's receipt checks out).
using System;
using System.Collections.Generic;
using System.Linq;
using NetProto;

public partial class Handlers
{
    const uint ShopFailed = 1, ShopInvalid = 2;

    partial void AddShopHandlers()
    {
        handlers[(int)c2g_packet_id.packet_c2g_shop_load_goods] = p => ShopLoad(p.GetProtoData<msg_c2g_shop_load_goods>());
        handlers[(int)c2g_packet_id.packet_c2g_shop_buy_goods] = p => ShopBuy(p.GetProtoData<msg_c2g_shop_buy_goods>());
        handlers[(int)c2g_packet_id.packet_c2g_shop_refresh_goods] = p => ShopRefresh(p.GetProtoData<msg_c2g_shop_refresh_goods>());
        handlers[(int)c2g_packet_id.packet_c2g_new_my_purchase_order] = p => NewOrder();
        handlers[(int)c2g_packet_id.packet_c2g_in_app_purchases] = p => InAppPurchase(p.GetProtoData<msg_c2g_in_app_purchases>());
    }

    // The goods a shop has on sale: the shop table's row until a refresh replaces them.
    List<msg_goods> ShopGoods(uint shop)
    {
        if (world.shop_goods.TryGetValue(shop, out var goods)) return goods;
        if (!world.shopTable.Has((int)shop)) return null;
        int[] type = world.shopTable.Ints((int)shop, "salegoodstype"), id = world.shopTable.Ints((int)shop, "salegoodsid"),
            num = world.shopTable.Ints((int)shop, "salegoodsnum"), costType = world.shopTable.Ints((int)shop, "salegoodscosttype"),
            cost = world.shopTable.Ints((int)shop, "salegoodscostnum");
        goods = Enumerable.Range(0, world.shopTable.Int((int)shop, "refreshgoodsnum")).Select(i => new msg_goods { goods_id = (uint)i,
            goods_t = (uint)type[i], goods_v = (uint)id[i], goods_n = (uint)num[i], money_t = (uint)costType[i], money_v = (uint)cost[i] }).ToList();
        return world.shop_goods[shop] = goods;
    }

    msg_g2c_shop_load_goods ShopLoad(msg_c2g_shop_load_goods req)
    {
        var rsp = new msg_g2c_shop_load_goods { charguid = world.guid, server_timestampms = world.NowMs };
        var goods = ShopGoods(req.shop_id);
        if (goods == null) rsp.result = (msg_g2c_shop_load_goods.status)ShopInvalid;
        else rsp.goods.AddRange(goods);
        return rsp;
    }

    // Buys goods_num of the shop's goods_id-th goods: takes their price in their currency and gives them.
    msg_g2c_shop_buy_goods ShopBuy(msg_c2g_shop_buy_goods req)
    {
        var rsp = new msg_g2c_shop_buy_goods { charguid = world.guid, server_timestampms = world.NowMs, shop_id = req.shop_id };
        var list = ShopGoods(req.shop_id);
        msg_goods g = list != null && req.goods_id < list.Count ? list[(int)req.goods_id] : null;
        if (g == null || g.goods_t < 100 || g.goods_t > 103 || req.goods_num == 0 || req.goods_num > g.goods_n || !Pay((int)g.money_t, g.money_v * req.goods_num))
        {
            rsp.result = (msg_g2c_shop_buy_goods.status)ShopFailed;
            return rsp;
        }
        g.goods_n -= req.goods_num;
        for (int i = 0; g.goods_t == 100 && i < req.goods_num; i++) rsp.hero.Add(NewHero(g.goods_v));
        for (int i = 0; g.goods_t == 101 && i < req.goods_num; i++)
        {
            var t = new msg_treasure { uniqueid = (int)++world.next_treasure_uid, treasureid = (int)(g.goods_v / 100 * 100), qt = (int)(g.goods_v % 100) };
            world.treasures.treasures.Add(t);
            rsp.trea.Add(t);
        }
        for (int i = 0; g.goods_t == 103 && i < req.goods_num; i++)
        {
            var t = new msg_TrapTotem { id = world.trap_totems.Select(x => x.id).DefaultIfEmpty().Max() + 1, data_id = g.goods_v / 100 * 100, quality = g.goods_v % 100 };
            world.trap_totems.Add(t);
            rsp.trap.Add(t);
        }
        if (g.goods_t == 102)
        {
            AddToBag((int)g.goods_v, (int)req.goods_num);
            rsp.item.Add(new msg_item { itemid = (int)g.goods_v, count = req.goods_num, isnew = true });
        }
        rsp.goods = g;
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    // Replaces a shop's goods by the next ones of its pool, for the table's refresh price.
    msg_g2c_shop_refresh_goods ShopRefresh(msg_c2g_shop_refresh_goods req)
    {
        var rsp = new msg_g2c_shop_refresh_goods { charguid = world.guid, server_timestampms = world.NowMs };
        int shop = (int)req.shop_id, count = world.shopTable.Int(shop, "refreshgoodsnum");
        if (!world.shop_pool.TryGetValue(req.shop_id, out var pool) || world.shopTable.Int(shop, "refreshcosttype") < 0
            || !Pay(world.shopTable.Int(shop, "refreshcosttype"), (uint)world.shopTable.Int(shop, "refreshcostnum")))
        {
            rsp.result = (msg_g2c_shop_refresh_goods.status)ShopFailed;
            return rsp;
        }
        world.shop_pool_next.TryGetValue(req.shop_id, out int next);
        var goods = Enumerable.Range(0, count).Select(i =>
        {
            msg_goods p = pool[(next + i) % pool.Count];
            return new msg_goods { goods_id = (uint)i, goods_t = p.goods_t, goods_v = p.goods_v, goods_n = p.goods_n, money_t = p.money_t, money_v = p.money_v };
        }).ToList();
        world.shop_pool_next[req.shop_id] = (next + count) % pool.Count;
        world.shop_goods[req.shop_id] = goods;
        rsp.goods.AddRange(goods);
        rsp.money.AddRange(world.player.money);
        return rsp;
    }

    msg_g2c_new_my_purchases_order NewOrder()
    {
        string order = "GPA." + world.guid + "." + ++world.order_seq;
        world.open_orders.Add(order);
        return new msg_g2c_new_my_purchases_order { result = 0, my_order = order };
    }

    // Grants a purchase only on a receipt from the store for an order this server gave out and not yet paid
    // (the store's receipt ends with the order and the product id); each order pays once.
    msg_g2c_in_app_purchases InAppPurchase(msg_c2g_in_app_purchases req)
    {
        var rsp = new msg_g2c_in_app_purchases { result = msg_g2c_in_app_purchases.status.failed };
        string[] r = (req.receipt ?? "").Split(',');
        string order = r.Length >= 2 ? r[r.Length - 2] : null, product = r[r.Length - 1];
        if (order == null || !world.open_orders.Contains(order) || !world.products.TryGetValue(product, out int id)) return Purchased(rsp);
        uint offer = (uint)(id % 1000);
        int offerType = world.rechargeTable.Int(id, "offertype");
        bool first = !world.first_buy_ids.Contains(offer);
        if (offerType == 2 && !first) return Purchased(rsp);
        world.open_orders.Remove(order);
        uint diamonds = (uint)world.rechargeTable.Int(id, "diamondnum");
        if (offerType == 1 && first) diamonds += (uint)world.rechargeTable.Int(id, "diamondadd");
        if (offerType == 1 || offerType == 2) world.first_buy_ids.Add(offer);
        if (world.rechargeTable.Int(id, "type") == 1) world.mon_card_days += (uint)world.rechargeTable.Int(id, "duration");
        world.player.money[0] += diamonds;
        int[] items = world.rechargeTable.Ints(id, "itemsid"), nums = world.rechargeTable.Ints(id, "itemsnum");
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] <= 0) continue;
            AddToBag(items[i], nums[i]);
            rsp.add_item.Add(new msg_item { itemid = items[i], count = (uint)nums[i], isnew = true });
        }
        rsp.result = msg_g2c_in_app_purchases.status.succeed;
        rsp.money.AddRange(world.player.money);
        return Purchased(rsp);
    }

    msg_g2c_in_app_purchases Purchased(msg_g2c_in_app_purchases rsp)
    {
        rsp.have_buy_ids.AddRange(world.first_buy_ids);
        rsp.remain_mon_card_day = world.mon_card_days;
        return rsp;
    }
}
