# Writes the placeholder .resx files: Properties/Resources (every bitmap that Resources.Designer.cs names)
# and one per form whose designer reads resources (each key it asks for), all pointing at the blank images.
import re, glob, os
base = os.path.dirname(os.path.abspath(__file__))
src = os.path.join(base, '..', 'src')
head = '''<?xml version="1.0" encoding="utf-8"?>
<root>
  <resheader name="resmimetype"><value>text/microsoft-resx</value></resheader>
  <resheader name="version"><value>2.0</value></resheader>
  <resheader name="reader"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
  <resheader name="writer"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
  <assembly alias="System.Windows.Forms" name="System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" />
'''
def entry(key, rel):
    kind = 'System.Drawing.Icon' if key.endswith('Icon') else 'System.Drawing.Bitmap'
    f = rel + ('Blanco.ico' if kind.endswith('Icon') else 'Blanco.png')
    return '  <data name="%s" type="System.Resources.ResXFileRef, System.Windows.Forms">\n    <value>%s;%s, System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a</value>\n  </data>\n' % (key, f, kind)
def write(path, keys, rel):
    with open(path, 'w', encoding='utf-8') as o:
        o.write(head + ''.join(entry(k, rel) for k in sorted(keys)) + '</root>\n')
designer = open(os.path.join(src, 'Properties', 'Resources.Designer.cs'), encoding='utf-8').read()
write(os.path.join(base, 'Properties.Resources.resx'), set(re.findall(r'GetObject\("([^"]+)"', designer)), '')
forms = {}
for f in glob.glob(os.path.join(src, '**', '*.cs'), recursive=True):
    s = open(f, encoding='utf-8-sig').read()
    names = set(re.findall(r'(\w+)\s*=\s*new\s+(?:System\.ComponentModel\.)?ComponentResourceManager', s)) | {'resources'}
    keys = [k for n in names for k in re.findall(r'\b' + n + r'\.GetObject\s*\(\s*"([^"]+)"', s)]
    if not keys: continue
    m = re.search(r'ComponentResourceManager\s*\(\s*typeof\s*\(\s*(\w+)\s*\)', s) or re.search(r'partial class (\w+)', s)
    forms.setdefault(m.group(1), set()).update(keys)
for name, keys in forms.items():
    write(os.path.join(base, 'Formularios', name + '.resx'), keys, '../')
