/*
 * Computes shortest paths over an undirected weighted graph. Callers fill a graph with Add and
 * AddEdge, fetch vertices with getVertex, then construct Dijkstra with a start key. The
 * constructor runs the whole search and writes its results into the shared Vertex objects, so
 * their distance and Ruta reflect the last search run on that graph.
 */
using System;
using System.Collections.Generic;
using MileLio.SPE.ElementosFisicos;

namespace ZennoZa.Elementos
{
    public class Vertex
    {
        public double distance;
        public string index;
        /// <summary>
        /// Holds the indices of the vertices after the start, with the start itself left out: edges
        /// A-B cost 2 and B-C cost 3, searched from A, give C distance 5 and Ruta [B, C].
        /// </summary>
        public List<string> Ruta = new List<string>();

        public Vertex(string index)
        {
            this.index = index;
        }
    }

    public class Edges
    {
        public Vertex node1;
        public Vertex node2;
        public double cost;
        public Edges(Vertex node1, Vertex node2, double cost)
        {
            this.node1 = node1;
            this.node2 = node2;
            this.cost = cost;
        }
    }

    public class graph
    {
        public List<Vertex> vertex;
        public List<Edges> edges;

        public graph()
        {
            vertex = new List<Vertex>();
            edges = new List<Edges>();
        }

        public void Add(string x)
        {
            Vertex v = new Vertex(x);
            vertex.Add(v);
        }

        /// <summary>
        /// Each link is stored as two directed edges because the search only follows edges leaving
        /// the current vertex.
        /// </summary>
        public void AddEdge(Vertex node1, Vertex node2, double cost)
        {
            Edges edge = new Edges(node1, node2, cost);
            Edges edge2 = new Edges(node2, node1, cost);
            edges.Add(edge);
            edges.Add(edge2);
        }

        public Vertex getVertex(string index)
        {
            foreach(Vertex x in vertex)
            {
                if (index.Equals(x.index))
                    return x;
            }
            return null;
        }
    }

    internal class Dijkstra
    {
        public List<Vertex> queue = new List<Vertex>();
        public Dijkstra(graph g, string start)
        {

            int count = g.vertex.Count;
            int countEdges = g.edges.Count;

            Initial(start, count, g);

            while (queue.Count > 0)
            {
                Vertex actual = FindVertex();
                for (int i = 0; i < countEdges; i++)
                {
                    // Edges with cost zero or below are never followed.
                    if (g.edges[i].cost > 0 && g.edges[i].node1 == actual)
                    {
                        double tempDistance = g.edges[i].node1.distance + g.edges[i].cost;

                        if (tempDistance < g.edges[i].node2.distance)
                        {
                            g.edges[i].node2.distance = tempDistance;
                            // Copying the predecessor's route keeps each vertex's list independent
                            // of the others.
                            g.edges[i].node2.Ruta = new List<string>(g.edges[i].node1.Ruta);
                            g.edges[i].node2.Ruta.Add(g.edges[i].node2.index);
                        }
                    }
                }
            }
        }

        private void Initial(string start, int amount ,graph g)
        {
            List<Vertex> vertices = new List<Vertex>(g.vertex);

            for (int i = 0;i<amount;i++)
            {
                if(vertices[i].index == start)
                {
                    vertices[i].distance = 0;
                }
                else
                {
                    // Unreached vertices keep this value and an empty Ruta. If no key equals
                    // start, no vertex is ever relaxed, since int.MaxValue plus a positive cost is
                    // never smaller.
                    vertices[i].distance = int.MaxValue;
                }
                vertices[i].Ruta = new List<string>();
                queue.Add(vertices[i]);
            }
        }

        private Vertex FindVertex()
        {
            double min = double.MaxValue;
            Vertex vertex = null;


            foreach(Vertex x in queue)
            {
                // With <= a tie goes to the later queued vertex, and vertices still at
                // int.MaxValue are returned too, so the queue always empties.
                if(x.distance <= min)
                {
                    min = x.distance;
                    vertex = x;
                }
            }

            queue.Remove(vertex);

            return vertex;
        }
    }
}
