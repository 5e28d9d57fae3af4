/*
 * Models a serializable weapon sale: items carrying percent discounts, plus an optional expiry
 * string. Expiry is parsed on every read and compared with the app's clock, both in local time. An
 * empty expiry means the sale never expires. Each item resolves its id against the user's
 * inventory on first access and keeps the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LTFramework.Attribute;
using LTFramework.Core;
using UnityEngine;

namespace Store.Offer
{
    [Serializable]
    public class WeaponSalePromotion
    {
        public string PromotionId = string.Empty;
        public string PromotionTitle = string.Empty;
        public string PromotionDescription = string.Empty;
        public string ExpiresAt = string.Empty;
        public List<WeaponSalePromotionItem> Items = new List<WeaponSalePromotionItem>();

        public bool HasExpireDate
        {
            get { return !string.IsNullOrEmpty(ExpiresAt); }
        }
        
        public DateTime ExpiresAtTime
        {
            get
            {
                if (string.IsNullOrEmpty(ExpiresAt))
                {
                    // With no expiry, TimeLeft stays very large instead of going negative.
                    return DateTime.MaxValue;
                }
                
                return TimeUtils.DateTimeParse(ExpiresAt).ToLocalTime();
            }
        }

        public TimeSpan TimeLeft
        {
            get { return ExpiresAtTime - AppDateTime.UtcNow.ToLocalTime(); }
        }

        public bool IsExpired
        {
            get { return HasExpireDate && AppDateTime.UtcNow.ToLocalTime() >= ExpiresAtTime; }
        }

        public int MaxDiscount
        {
            // LINQ Max throws InvalidOperationException when Items is empty.
            get { return Items.Max(item => item.Discount); }
        }
        
        public bool HasAvailableWeapons
        {
            get { return Items.Any(item => item.WeaponData != null); }
        }
    }
    
    [Serializable]
    public class WeaponSalePromotionItem
    {
        [ItemDataPicker]
        public string ItemId;
        
        [Range(0, 100)]
        public int Discount;

        private ItemData _itemData;
        public ItemData ItemData
        {
            get
            {
                // Only a found item is kept, so a missing id queries the inventory again on every
                // access.
                if (_itemData == null)
                {
                    _itemData = App.User.Inventory.FindUniqueId(ItemId);
                }
                return _itemData;
            }
        }
        
        public WeaponDatas.WeaponData WeaponData
        {
            get
            {
                if (ItemData == null)
                {
                    return null;
                }
                
                // The cast gives null for non-weapon items, so HasAvailableWeapons skips them.
                return ItemData as WeaponDatas.WeaponData;
            }
        }
    }
}
