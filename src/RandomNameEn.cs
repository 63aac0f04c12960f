/*
 * Builds a random "first.second" name: the second part comes from m_na[0], the first from m_na[1]
 * or m_na[2], chosen by isBoy or a coin flip.
 */
using UnityEngine;
using System;

public class RandomNameEn : MonoBehaviour {
    public string[][] m_na;

    public int m_genderOffset;
    public System.Random m_rand;

    public RandomNameEn(string[][] _na)
    {
        m_rand = new System.Random();
        m_na = _na;
    }

    public string gen(bool isBoy, bool isRandSex)
    {
        if (isRandSex)
        {
            isBoy = m_rand.Next() % 2 == 0 ? true : false;
        }

        // Next() is never negative, so each remainder is a valid index; an empty list throws.
        int r = m_rand.Next() % m_na[0].Length;
        String name = m_na[0][r];
        String last = String.Empty;

        if (isBoy)
        {
            r = m_rand.Next() % m_na[1].Length;
            last = m_na[1][r];
        }
        else
        {
            r = m_rand.Next() % m_na[2].Length;
            last = m_na[2][r];
        }

        return last + "." + name;
    }
}
