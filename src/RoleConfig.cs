/*
 * Holds one role's display text and level data; Init fills name, maxLevel, info and specialSkill,
 * leaving curLevel, scoreAdd and price at their defaults.
 */
using UnityEngine;

public class RoleConfig {
    public string name;
    public int maxLevel;
    public int curLevel;
    public string info;
    public string scoreAdd;
    public string specialSkill;
    public int price;
    public RoleConfig() {

    }
    public void Init(string _name, int _maxLevel, string _info, string _specialSkill) {
        name = _name;
        maxLevel = _maxLevel;
        info = _info;
        specialSkill = _specialSkill;
    }
}
