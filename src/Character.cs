/*
 * Unity component storing hit points; the Hp setter accepts any value, without clamping to MaxHp.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public int m_hp = 100;
    public int m_maxHp = 100;

    public int MaxHp => m_maxHp;
    public int Hp
    {
        get => m_hp;
        set { m_hp = value; }
    }
}
