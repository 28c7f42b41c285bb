/*
 * Stores one pattern string, replaced through SetPattern, and builds a name for an index by
 * passing pattern and index to Utilwl3d.expandEnvString; IsEmpty tests for zero length.
 */
using System;

namespace belmelin {
  public class TextureFileNamePattern {
    private wrap.String m_pattern = new wrap.String(string.Empty);

    public TextureFileNamePattern() {
    }

    public void SetPattern(wrap.String pattern) {
      m_pattern.set(pattern.ToString());
    }

    public wrap.String MakeFileName(int index) {
      return new wrap.String(Utilwl3d.expandEnvString(m_pattern, index));
    }

    public bool IsEmpty() {
      return m_pattern.Length() == 0;
    }
  }
}
