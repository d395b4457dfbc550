/*
 * Renumbers the nodes of a Sistema that are reachable from a given root node. The Tree constructor
 * first builds a spanning tree by depth-first search over the links in Tuberias, Valvulas and
 * Bombas, using each element's Visitado flag to skip nodes already placed. It then lists
 * root-to-node paths with Recorridos and numbers the leaves along those paths with a running
 * counter. Each leaf's final number is written back to the matching ElementoC's Nombre and to two
 * label contents; the root's own element keeps its name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MileLio.SPE.ElementosFisicos;

namespace ZennoZa.Elementos
{
    internal class Leaf
    {
        public string Nombre;
        public LiteDB.ObjectId Id;
        public Leaf Parent;
        public int Level;
        public bool Flg = false;
        public List<Leaf> Children = new List<Leaf>();
        public Leaf(LiteDB.ObjectId Id, string NombreAntiguo, Leaf Parent, int Level)
        {
            this.Id = Id;
            this.Parent = Parent;
            this.Level = Level;
            this.Nombre = NombreAntiguo;
        }
        public void AddChild(Leaf Child)
        {
            this.Children.Add(Child);
        }
    }
    internal class Tree
    {
        Leaf Root = null;
        List<Leaf> Leafs = new List<Leaf>();
        public Tree(Sistema Sistema, ElementoC Root)
        {
            this.Root = null;
            this.Load(Sistema, Root);

            // Numbers are given along every path in turn, and a leaf on several paths keeps the
            // last one. For root R, child A and grandchild B, path [R,A,B] gives R=1, A=2, B=3,
            // then path [R,A] gives R=4, A=5, leaving A named 5 and B named 3.
            List<List<Leaf>> valores = Recorridos();
            int i = 1;
            foreach (List<Leaf> lista in valores)
            {
                foreach (Leaf Leaf in lista)
                {
                    Leaf.Nombre = i.ToString();
                    i++;
                }
            }
            // Only Leafs is written back. The root Leaf is not in that list, so its element stays
            // unchanged, and leaves whose Id matches no node are skipped.
            foreach (Leaf Leaf in Leafs)
            {
                ElementoC Nodo = this.getNodeFromSistema(Leaf.Id, Sistema);
                if (Nodo != null)
                {

                    Nodo.Nombre = Leaf.Nombre;
                    Nodo.EtiquetaConexion.NumeroDeNodo.Contenido = Leaf.Nombre;
                    Nodo.Numeracion.Contenido = Leaf.Nombre;
                }
            }
        }

        public int MaxDepthLevel()
        {
            // Returns -1 when no node besides the root was reached.
            int value = -1;
            foreach (Leaf Leaf in this.Leafs)
            {
                if (value < Leaf.Level)
                {
                    value = Leaf.Level;
                }
            }
            return value;
        }
        public void VerLista(List<Leaf> Lista)
        {
            string Actual = "";
            foreach (Leaf Leaf in Lista)
            {
                Actual = Actual + " [" + Leaf.Nombre + "] ";
            }
            Dreambuild.AutoCAD.Interaction.WriteLine(Actual);
        }
        public List<List<Leaf>> Recorridos()
        {
            List<List<Leaf>> Lista = new List<List<Leaf>>();
            if (Root != null)
            {
                int MaxLevel = this.MaxDepthLevel();
                // Walks the levels from deepest up to 1 and builds a path for every node, not only
                // for nodes without children. After Reverse, each path runs from the root down.
                while (MaxLevel > 0)
                {
                    List<Leaf> Leavs = this.LeafsForLevel(MaxLevel);
                    foreach (Leaf Leaf in Leavs)
                    {
                        List<Leaf> Actual = new List<Leaf>();
                        Leaf iter = Leaf.Parent;
                        Actual.Add(Leaf);
                        while (iter != null)
                        {

                            Actual.Add(iter);
                            iter = iter.Parent;
                        }
                        if (Actual.Count > 0)
                        {
                            Actual.Reverse();
                            Lista.Add(Actual);
                        }
                    }
                    MaxLevel--;
                }
            }

            return Lista;
        }
        public List<Leaf> LeafsForLevel(int Level)
        {
            List<Leaf> Lista = new List<Leaf>();
            foreach(Leaf Leaf in this.Leafs)
            {
                if (Leaf.Level.Equals(Level))
                    Lista.Add(Leaf);
            }
            return Lista;
        }
        public void Load(Sistema Sistema, ElementoC Root)
        {
            // The root Leaf is named "Inicial" at level 0 and is never added to Leafs. After
            // ESistema.VisitadosFalse, the root element is marked visited so the search cannot
            // attach it again.
            this.Root = new Leaf(Root.Id,"Inicial", null, 0);
            ESistema.VisitadosFalse(Sistema);
            Root.Visitado = true;
            this.Leafs.Clear();
            Load(Sistema, this.Root);
        }
        public void Load(Sistema Sistema, Leaf Root)
        {
            List<ElementoC> ElementosAdyacentes = this.ElementosCAdyacentes(Root.Id, Sistema);

            foreach (ElementoC EAdyacente in ElementosAdyacentes)
            {
                // Marking before recursing makes each node join the tree only once, under the
                // first node that reaches it, which cuts cycles in the network.
                if (!EAdyacente.Visitado)
                {
                    EAdyacente.Visitado = true;
                    Leaf Nuevo = new Leaf(EAdyacente.Id, EAdyacente.Nombre, Root, Root.Level + 1);
                    Root.AddChild(Nuevo);
                    this.Leafs.Add(Nuevo);
                    Load(Sistema, Nuevo);
                }
            }
        }
        /// <summary>
        /// Collects the far end of every Tuberia, Valvula and Bomba touching Id, in either
        /// direction, and keeps only ids that resolve to a node. A node reached through two
        /// parallel links is listed once after Distinct.
        /// </summary>
        public List<ElementoC> ElementosCAdyacentes(LiteDB.ObjectId Id,Sistema Sistema)
        {
            List<ElementoC> Lista = new List<ElementoC>();
            List<LiteDB.ObjectId> Ids = new List<LiteDB.ObjectId>();

            foreach(Tuberia Tul in Sistema.Tuberias)
            {
                if (Tul.Inicial.Equals(Id))
                {
                    Ids.Add(Tul.Final);
                }
                if (Tul.Final.Equals(Id))
                {
                    Ids.Add(Tul.Inicial);
                }
            }
            foreach (Valvula Tul in Sistema.Valvulas)
            {
                if (Tul.Inicial.Equals(Id))
                {
                    Ids.Add(Tul.Final);
                }
                if (Tul.Final.Equals(Id))
                {
                    Ids.Add(Tul.Inicial);
                }
            }
            foreach (Bomba Tul in Sistema.Bombas)
            {
                if (Tul.Inicial.Equals(Id))
                {
                    Ids.Add(Tul.Final);
                }
                if (Tul.Final.Equals(Id))
                {
                    Ids.Add(Tul.Inicial);
                }
            }

            foreach (var IdItem in Ids)
            {
                ElementoC Nodo = this.getNodeFromSistema(IdItem, Sistema);
                if (Nodo != null)
                    Lista.Add(Nodo);
            }

            return Lista.Distinct().ToList();
        }
        /// <summary>
        /// Searches Conexiones, then Depositos, then Embalses, and returns the first element whose
        /// Id matches, or null.
        /// </summary>
        public ElementoC getNodeFromSistema(LiteDB.ObjectId Id, Sistema Sistema)
        {
            foreach(Conexion Iter in Sistema.Conexiones)
            {
                if (Iter.Id.Equals(Id))
                    return Iter;
            }
            foreach (Deposito Iter in Sistema.Depositos)
            {
                if (Iter.Id.Equals(Id))
                    return Iter;
            }
            foreach (Embalse Iter in Sistema.Embalses)
            {
                if (Iter.Id.Equals(Id))
                    return Iter;
            }
            return null;
        }
    }
}
