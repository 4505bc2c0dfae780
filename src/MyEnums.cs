/// <summary>
/// Declares plain enums for item kinds, edibility, panels, UI pages and per-mode item and gun
/// types, each numbered from zero in declaration order.
/// </summary>
public enum TypeItems { Gold, Wood,Meat,Gandom,Zorat,Water,Iron,Stone }
public enum TypeEatable { Eatable, No }
public enum Panels { GameOver, FarmingItems, LoadingMining, GunGeneatorPanel }
/// <summary>
/// The underscore-only first member takes the value zero, so ChoosePanel is one and ChooseHouse is
/// eight.
/// </summary>
public enum PageUI { ________, ChoosePanel, Inventory, Building, InventoryAndLootBox, ChooseToBuilding, ChooseFarming, ChooseDefence, ChooseHouse }

public enum TD_ItemsType { Gold, Oil }
public enum TheHuter_ItemsType { Gun, Nife, tecnical, SelfRevive, bullets }
public enum TheHuter_GunType { Rifle, SMG, Sinper, HandGun, }
